namespace telmeren.Math.Geometry.D2
{
    /// <summary>
    /// Unbounded straight line y = Slope * x + Intercept. A vertical line has an infinite slope, and
    /// its <see cref="Intercept"/> is the x where it stands.
    /// </summary>
    public sealed class Line
    {
        private readonly double _slope;
        private readonly double _intercept;
        private readonly bool _isVertical;

        private Line(double slope, double intercept, bool isVertical)
        {
            _slope = slope;
            _intercept = intercept;
            _isVertical = isVertical;
        }

        /// <summary>
        /// Creates the <see cref="Line"/> through two points.
        /// </summary>
        public static Line FromPoints(Point p1, Point p2)
        {
            if (p1.X == p2.X)
                return new Line(double.PositiveInfinity, p1.X, true);
            double slope = (p2.Y - p1.Y) / (p2.X - p1.X);
            return new Line(slope, p1.Y - slope * p1.X, false);
        }

        /// <summary>
        /// Gets the slope; infinite for a vertical line.
        /// </summary>
        public double Slope => _slope;

        /// <summary>
        /// Gets the y where the line crosses x = 0, or for a vertical line the x where it stands.
        /// </summary>
        public double Intercept => _intercept;

        /// <summary>
        /// Gets whether the line is vertical.
        /// </summary>
        public bool IsVertical => _isVertical;

        /// <summary>
        /// Calculates the perpendicular distance between a <see cref="Point"/> and this line.
        /// </summary>
        public double DistanceToPoint(Point point)
        {
            if (_isVertical)
                return System.Math.Abs(point.X - _intercept);
            return System.Math.Abs(_slope * point.X - point.Y + _intercept) / System.Math.Sqrt(_slope * _slope + 1);
        }

        /// <summary>
        /// Returns the point where this line meets another, or null for parallel lines.
        /// </summary>
        public Point? GetIntersectionWith(Line other)
        {
            if (_slope == other._slope || (_isVertical && other._isVertical))
                return null;
            if (_isVertical)
                return new Point(_intercept, other._slope * _intercept + other._intercept);
            if (other._isVertical)
                return new Point(other._intercept, _slope * other._intercept + _intercept);
            double x = (other._intercept - _intercept) / (_slope - other._slope);
            return new Point(x, _slope * x + _intercept);
        }
    }
}
