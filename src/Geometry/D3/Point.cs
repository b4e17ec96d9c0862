/*
 * Defines a mutable 3D point and a mutable 3D vector with component-wise operators, exact equality
 * and culture-independent formatting. Point adds distances, a tolerance-based zero test and Clean,
 * which snaps tiny components to exact zero. Vector adds length, normalization, dot and cross
 * products, and the unit axes. Operators always return new objects, while Clean, Normalize and
 * Zero change the instance in place. Every tolerance decision goes through Tools.IsZero, whereas
 * == compares components exactly.
 */
using System;

using System.Globalization;

namespace telmeren.Math.Geometry.D3
{
    public class Point
    {
        #region Constructors
        public Point()
        {
            x = 0;
            y = 0;
            z = 0;
        }
        public Point(double X, double Y, double Z)
        {
            x = X;
            y = Y;
            z = Z;
        }
        public Point(Point P)
        {
            x = P.X;
            y = P.Y;
            z = P.Z;
        }
        #endregion

        #region Properties
        public double X
        {
            get { return x; }
            set { x = value; }
        }
        public double Y
        {
            get { return y; }
            set { y = value; }
        }
        public double Z
        {
            get { return z; }
            set { z = value; }
        }
        #endregion
        #region Static Methods
        /// <summary>
        /// Returns a new point on each read, so changing it does not affect later results.
        /// </summary>
        public static Point Origin
        {
            get
            {
                return new Point(0, 0, 0);
            }
        }
        #endregion

        #region Operator Overloading
        public static Point operator +(Point U, Point V)
        {
            return new Point(U.X + V.X, U.Y + V.Y, U.Z + V.Z);
        }

        /// <summary>
        /// Subtracting two points yields a Point here, not a Vector.
        /// </summary>
        public static Point operator -(Point U, Point V)
        {
            return new Point(U.X - V.X, U.Y - V.Y, U.Z - V.Z);
        }

        public static Point operator -(Point U)
        {
            return new Point(-U.X, -U.Y, -U.Z);
        }

        public static Point operator *(Point U, double a)
        {
            return new Point(U.X * a, U.Y * a, U.Z * a);
        }

        public static Point operator /(Point U, double a)
        {
            return new Point(U.X / a, U.Y / a, U.Z / a);
        }


        /// <summary>
        /// Null checks go through object casts so the operator does not call itself, and two nulls
        /// count as equal. Otherwise all three components must match exactly, so (0.1 + 0.2, 0, 0)
        /// differs from (0.3, 0, 0).
        /// </summary>
        public static bool operator ==(Point U, Point V)
        {
            if ((object)U == null || (object)V == null)
                return (object)U == (object)V;

            return ((U.X == V.X) && (U.Y == V.Y) && (U.Z == V.Z));
        }

        public static bool operator !=(Point U, Point V)
        {
            return !(U == V);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as Point);
        }
        /// <summary>
        /// Always throws, so points cannot serve as keys in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            throw new Exception(StringTable.Get(-1069857297));
        }
        #endregion

        #region Overriden Methods
        public override string ToString()
        {
            System.Globalization.NumberFormatInfo nfi =
                new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = StringTable.Get(-1069857475);
            return x.ToString(nfi) + StringTable.Get(-1069857499) + y.ToString(nfi) + StringTable.Get(-1069857499) + z.ToString(nfi);
        }

        public static double Distance(Point U, Point V)
        {
            // Euclidean distance. For (0, 0, 0) and (1, 2, 2), the squared sum is 9 and the result
            // is 3.
            return System.Math.Sqrt((U.X - V.X) * (U.X - V.X) + (U.Y - V.Y) * (U.Y - V.Y) + (U.Z - V.Z) * (U.Z - V.Z));
        }

        /// <summary>
        /// Same sum without the square root, which is cheaper when only comparing distances.
        /// </summary>
        public static double DistanceSquared(Point U, Point V)
        {
            return ((U.X - V.X) * (U.X - V.X) + (U.Y - V.Y) * (U.Y - V.Y) + (U.Z - V.Z) * (U.Z - V.Z));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies the tolerance test to each component, unlike ==, which needs exact zeros.
        /// </summary>
        public bool IsZero()
        {
            return Tools.IsZero(x) && Tools.IsZero(y) && Tools.IsZero(z);
        }

        /// <summary>
        /// Replaces each component that Tools.IsZero accepts with exactly 0 and leaves the others
        /// unchanged. Later exact comparisons and printed output then carry no rounding residue.
        /// </summary>
        public void Clean()
        {
            if (Tools.IsZero(x))
                x = 0;
            if (Tools.IsZero(y))
                y = 0;
            if (Tools.IsZero(z))
                z = 0;
        }

        /// <returns>double[] = { x, y, z }</returns>
        public double[] ToArray()
        {
            return new double[] { x, y, z };
        }
        #endregion

        #region Fields
        /// <summary>
        /// Protected rather than private, so derived classes can reach the components directly.
        /// </summary>
        protected double x, y, z;
        #endregion
    }
}

namespace telmeren.Math.Geometry.D3
{
    /// <summary>
    /// A 3D direction or displacement. Unlike Point, it has no parameterless constructor.
    /// </summary>
    public class Vector
    {
        #region Constructors
        public Vector(double X, double Y, double Z)
        {
            x = X;
            y = Y;
            z = Z;
        }
        public Vector(Vector V)
            : this(V.X, V.Y, V.Z) { }
        #endregion

        #region Properties
        public double X
        {
            get { return x; }
            set { x = value; }
        }
        public double Y
        {
            get { return y; }
            set { y = value; }
        }
        public double Z
        {
            get { return z; }
            set { z = value; }
        }
        #endregion

        #region Methods
        public double Length()
        {
            return System.Math.Sqrt(LengthSquared());
        }
        public double LengthSquared()
        {
            return X * X + Y * Y + Z * Z;
        }
        public bool IsUnit()
        {
            return Tools.IsZero(1 - LengthSquared());
        }
        /// <summary>
        /// Near-zero vectors are zeroed rather than divided. Otherwise, for example, (2, 3, 6) has
        /// length 7 and becomes (2/7, 3/7, 6/7).
        /// </summary>
        public void Normalize()
        {
            if (Tools.IsZero(LengthSquared()))
            {
                Zero();
                return;
            }
            double inverseLength = 1 / Length();
            x *= inverseLength;
            y *= inverseLength;
            z *= inverseLength;
        }
        public double Dot(Vector U)
        {
            return X * U.X + Y * U.Y + Z * U.Z;
        }
        public static double Dot(Vector U, Vector V)
        {
            return U.X * V.X + U.Y * V.Y + U.Z * V.Z;
        }
        /// <summary>
        /// Right-handed cross product of this vector and U: xAxis().Cross(yAxis()) gives (0, 0, 1),
        /// and swapping the operands flips the sign. The result is perpendicular to both inputs and
        /// is zero for parallel ones.
        /// </summary>
        public Vector Cross(Vector U)
        {
            return new Vector(Y * U.Z - z * U.Y, z * U.X - x * U.Z, x * U.Y - y * U.X);
        }
        public static Vector Cross(Vector U, Vector V)
        {
            return new Vector(U.Y * V.Z - U.Z * V.Y, U.Z * V.X - U.X * V.Z, U.X * V.Y - U.Y * V.X);
        }

        public static Vector operator +(Vector U, Vector V)
        {
            return new Vector(U.X + V.X, U.Y + V.Y, U.Z + V.Z);
        }

        public static Vector operator -(Vector U, Vector V)
        {
            return new Vector(U.X - V.X, U.Y - V.Y, U.Z - V.Z);
        }

        public static Vector operator -(Vector U)
        {
            return new Vector(-U.X, -U.Y, -U.Z);
        }

        public static Vector operator *(Vector U, double a)
        {
            return new Vector(U.X * a, U.Y * a, U.Z * a);
        }
        public static Vector operator /(Vector U, double a)
        {
            return new Vector(U.X / a, U.Y / a, U.Z / a);
        }


        /// <summary>
        /// Follows the same null and exact-component rules as Point's ==.
        /// </summary>
        public static bool operator ==(Vector U, Vector V)
        {
            if ((object)U == null || (object)V == null)
                return (object)U == (object)V;

            return ((U.X == V.X) && (U.Y == V.Y) && (U.Z == V.Z));
        }

        public static bool operator !=(Vector U, Vector V)
        {
            return !(U == V);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as Vector);
        }
        public override int GetHashCode()
        {
            throw new Exception(StringTable.Get(-1069857297));
        }
        public override string ToString()
        {
            System.Globalization.NumberFormatInfo nfi =
                new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = StringTable.Get(-1069857475);
            return X.ToString(nfi) + StringTable.Get(-1069857499) + Y.ToString(nfi) + StringTable.Get(-1069857499) + Z.ToString(nfi);
        }

        public void Zero()
        {
            x = y = z = 0.0D;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Each call returns a new unit vector, so callers such as Plane can keep the result
        /// without sharing it.
        /// </summary>
        public static Vector xAxis()
        {
            return new Vector(1.0D, 0, 0);
        }
        public static Vector yAxis()
        {
            return new Vector(0, 1.0D, 0);
        }
        public static Vector zAxis()
        {
            return new Vector(0, 0, 1.0D);
        }
        #endregion

        #region Fields
        private double x, y, z;
        #endregion
    }
}
