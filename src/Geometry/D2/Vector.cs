/*
 * Provides a mutable 2D vector with arithmetic operators, dot and perpendicular dot products,
 * length queries and in-place normalization. Operators always return new instances, while
 * Normalize and Zero change the vector itself. Near-zero tests go through Tools.IsZero, whereas ==
 * compares components exactly.
 */
using System;
using telmeren.Math;

namespace telmeren.Math.Geometry.D2
{
    public class Vector
    {
        #region Constructors
        public Vector(double X, double Y)
        {
            x = X;
            y = Y;
        }
        public Vector(Vector V)
            : this(V.X, V.Y) { }
        public Vector(Point P)
            : this(P.X, P.Y) { }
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
        /// <summary>
        /// Computed from LengthSquared on every read and never cached, so changes to X or Y show at
        /// once.
        /// </summary>
        public double Length
        {
            get
            {
                return System.Math.Sqrt(LengthSquared);
            }
        }
        public double LengthSquared
        {
          get
          {
            return X * X + Y * Y;
          }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Compares the squared length with 1 under the Tools.IsZero tolerance, which avoids taking
        /// a square root.
        /// </summary>
        public bool IsUnit()
        {
            return Tools.IsZero(1 - LengthSquared);
        }
        /// <summary>
        /// If Tools.IsZero accepts the squared length, the vector is set to (0, 0) instead of being
        /// divided by a near-zero length. Otherwise, for example, (3, 4) has length 5 and becomes
        /// (0.6, 0.8).
        /// </summary>
        public void Normalize()
        {
            if (Tools.IsZero(LengthSquared))
            {
                Zero();
                return;
            }
            double inverseLength = 1 / Length;
            x *= inverseLength;
            y *= inverseLength;
        }
        public double Dot(Vector U)
        {
            return X * U.X + Y * U.Y;
        }
        public static double Dot(Vector U, Vector V)
        {
            return U.X * V.X + U.Y * V.Y;
        }
        /// <summary>
        /// Returns X times U.Y minus Y times U.X. For example, xAxis.PerDot(yAxis) is 1 and
        /// yAxis.PerDot(xAxis) is -1, so the sign tells which side of this vector U lies on.
        /// </summary>
        public double PerDot(Vector U)
        {
            return x * U.Y - Y * U.X;
        }
        public static double PerDot(Vector U, Vector V)
        {
            return (U.X * V.Y) - (U.Y * V.X);
        }

        public static Vector operator +(Vector U, Vector V)
        {
            return new Vector(U.X + V.X, U.Y + V.Y);
        }

        public static Vector operator -(Vector U, Vector V)
        {
            return new Vector(U.X - V.X, U.Y - V.Y);
        }

        public static Vector operator -(Vector U)
        {
            return new Vector(-U.X, -U.Y);
        }

        public static Vector operator *(Vector U, double a)
        {
            return new Vector(U.X * a, U.Y * a);
        }

        public static Vector operator *(double a, Vector U)
        {
            return U * a;
        }
        public static Vector operator /(Vector U, double a)
        {
            return new Vector(U.X / a, U.Y / a);
        }


        /// <summary>
        /// The casts to object keep this operator from calling itself. Two null references are
        /// equal, and one null is unequal to anything. Otherwise both components must match
        /// exactly.
        /// </summary>
        public static bool operator ==(Vector U, Vector V)
        {
            if ((object)U == null || (object)V == null)
                return (object)U == (object)V;
            return (U.X == V.X) && (U.Y == V.Y);
        }

        public static bool operator !=(Vector U, Vector V)
        {
            return !(U == V);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns any argument that is not a Vector into null, so it compares
            // unequal.
            return this == (obj as Vector);
        }
        /// <summary>
        /// Always throws, so Vector instances cannot serve as keys in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            throw new Exception(StringTable.Get(-1069857297));
        }
        public override string ToString()
        {
            // A fresh NumberFormatInfo keeps the output independent of the current culture, apart
            // from the separators taken from StringTable.
            System.Globalization.NumberFormatInfo nfi =
                new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = StringTable.Get(-1069857475);
            return X.ToString(nfi) + StringTable.Get(-1069857499) + Y.ToString(nfi);
        }

        public void Zero()
        {
            x = y = 0;
        }
        #endregion

        #region Fields

        private double x;
        private double y;

        #endregion

        #region Static Methods
      /// <summary>
      /// Each read builds a new vector, so callers may change the result without affecting later
      /// reads.
      /// </summary>
      public static Vector xAxis
      {
        get
        {
          return new Vector(1, 0);
        }
      }
      public static Vector yAxis
      {
        get
        {
          return new Vector(0, 1);
        }
      }
        #endregion
    }
}
