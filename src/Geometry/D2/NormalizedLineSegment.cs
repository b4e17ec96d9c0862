/*
 * Represents a 2D segment from P1 to P2 and maps a parameter t onto the line through them. The
 * constructor caches the start point and the offset to the end point, and Evaluate combines them.
 * Length holds the Euclidean distance between the two endpoints.
 */
using System;

namespace telmeren.Math.Geometry.D2
{
    public class NormalizedLineSegment
    {
        #region Constructors
        public NormalizedLineSegment(Point p1, Point p2)
        {
            _P1 = p1;
            _P2 = p2;
            _OriginX = p1.X;
            _OriginY = p1.Y;
            // Stored as P2 minus P1, so Evaluate(0) gives P1 and Evaluate(1) gives P2.
            _DeltaX = p2.X - _OriginX;
            _DeltaY = p2.Y - _OriginY;
            double diffX = p1.X - p2.X;
            double diffY = p1.Y - p2.Y;
            _Length = System.Math.Sqrt(diffX * diffX + diffY * diffY);
        }
        #endregion

        #region Properties
        public double Length
        {
            get { return _Length; }
        }
        private void s_Length(double value)
        {
            _Length = value;
        }
        public Point P1
        {
            get { return _P1; }
        }
        private void s_P1(Point value)
        {
            _P1 = value;
        }
        public Point P2
        {
            get { return _P2; }
        }
        private void s_P2(Point value)
        {
            _P2 = value;
        }
        #endregion

        #region Methods
        public Point Evaluate(double t)
        {
            // Linear in t and not clamped: for P1 (1, 1) and P2 (3, 5), t 0.5 gives (2, 3) and t 2
            // gives (5, 9), which lies beyond P2.
            return new Point(_OriginX + _DeltaX * t, _OriginY + _DeltaY * t);
        }
        #endregion

      #region Fields
        private double _Length;
        private Point _P1;
        private Point _P2;
        private double _OriginX;
        private double _OriginY;
        private double _DeltaX;
        private double _DeltaY;
      #endregion

    }
}
