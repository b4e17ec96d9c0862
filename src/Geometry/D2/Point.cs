/*
 * A mutable two-dimensional point of doubles with Euclidean distance, subtraction into a Vector of
 * the coordinate differences, and equality by exact comparison of both coordinates, which Equals
 * and GetHashCode both follow.
 */
using System;
using System.Globalization;

namespace telmeren.Math.Geometry.D2
{
    public struct Point
    {
        #region Constructors
        public Point(double X, double Y)
        {
            x = X;
            y = Y;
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
        #endregion

        #region Methods
        public double DistanceTo(Point P)
        {
            return System.Math.Sqrt((X - P.X) * (X - P.X) + (Y - P.Y) * (Y - P.Y));
        }

        /// <summary>
        /// U - V gives the vector from V to U: (4, 5) - (1, 1) is (3, 4).
        /// </summary>
        public static Vector operator -(Point U, Point V)
        {
            return new Vector(U.X - V.X, U.Y - V.Y);
        }

        /// <summary>
        /// Compares with no tolerance, so (0.1 + 0.2, 0) and (0.3, 0) are different points.
        /// </summary>
        public static bool operator ==(Point U, Point V)
        {
            return (U.X == V.X) && (U.Y == V.Y);
        }

        public static bool operator !=(Point U, Point V)
        {
            return !(U == V);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }
        /// <summary>
        /// Formats with the invariant culture so the decimal separator is a dot in any locale, e.g.
        /// (2.5, 3).
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
        #endregion

        #region Fields
        private double x;
        private double y;
        #endregion
    }
}
