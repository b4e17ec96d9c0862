/*
 * Models a straight segment between two points and gives its length, the distance from a point to
 * it, and where it meets another segment or line. Each instance caches a Line through its
 * endpoints, and that line is rebuilt whenever P1 or P2 changes an endpoint. Distance and
 * intersection combine the line's answers with GetPointPosition, which projects a point onto the
 * segment's direction to tell whether it falls before the start, beyond the end, or between them.
 * Equality compares the two endpoints in order.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace telmeren.Math.Geometry.D2
{
    /// <summary>
    /// Line segment
    /// </summary>
    public sealed partial class LineSegment
    {
        /// <summary>
        /// Starting point of <see cref="LineSegment"/>.
        /// </summary>
        private Point _start;

        /// <summary>
        /// Ending point of <see cref="LineSegment"/>.
        /// </summary>
        private Point _end;

        /// <summary>
        /// <see cref="Line"/> that wraps this <see cref="LineSegment"/> instance.
        /// </summary>
        private Line _line;

        /// <summary>
        /// Initializes a new <see cref="LineSegment"/> instance with given two <see cref="Point"/> instances.
        /// </summary>
        /// <param name="start">A <see cref="Point"/> instance representing a starting point of <see cref="LineSegment"/>.</param>
        /// <param name="end">A <see cref="Point"/> instance representing a ending point of <see cref="LineSegment"/>.</param>
        public LineSegment(Point start, Point end)
        {
            // The cached line is built from the same two points that are stored as the endpoints.
            _line = Line.FromPoints(start, end);
            _start = start;
            _end = end;
        }

        public LineSegment(PointF p1, PointF p2)
        {
            _line = Line.FromPoints(new Point(p1.X, p1.Y), new Point(p2.X, p2.Y));
            _start = new Point(p1.X, p1.Y);
            _end = new Point(p2.X, p2.Y);
        }

        /// <summary>
        /// Gets the starting point of <see cref="LineSegment"/>.
        /// </summary>
        public Point Start => _start;
        public PointF P1
        {
            get
            {
                // Returns a new PointF each time, so changing the returned value does not change
                // the segment.
                return new PointF((float)_start.X, (float)_start.Y);
            }
            set
            {
                // The endpoint is updated field by field, and the line is rebuilt right after.
                // Without the rebuild, distance and intersection would keep using the old line.
                _start.X = value.X;
                _start.Y = value.Y;
                _line = Line.FromPoints(_start, _end);
            }
        }
        public PointF P2
        {
            get { return new PointF((float)_end.X, (float)_end.Y); }
            set
            {
                _end.X = value.X;
                _end.Y = value.Y;
                _line = Line.FromPoints(_start, _end);
            }
        }

        /// <summary>
        /// Gets the ending point of <see cref="LineSegment"/>.
        /// </summary>
        public Point End => _end;

        /// <summary>
        /// Gets the length of <see cref="LineSegment"/>.
        /// </summary>
        public double Length => _start.DistanceTo(_end);

        public static explicit operator Line(LineSegment segment)
        {
            // Returns the cached line through the endpoints instead of building a new one.
            return segment._line;
        }

        /// <summary>
        /// Calculates the distance between an external <see cref="Point"/> instance and this <see cref="LineSegment"/> instance.
        /// </summary>
        /// <param name="point">A <see cref="Point"/> instance to calculate.</param>
        /// <returns>A <see cref="double"/> value that represents the distance.</returns>
        public double DistanceToPoint(Point point)
        {
            double tmp;

            // A point that projects before the start is measured to the start point, and one
            // beyond the end is measured to the end point. A point that projects between them is
            // measured by _line.DistanceToPoint. For the segment from (0,0) to (4,0), the point
            // (6,0) is classified End and measured to (4,0).
            switch (GetPointPosition(point))
            {
                case LinePointPosition.Start:
                    tmp = point.DistanceTo(_start);
                    break;

                case LinePointPosition.End:
                    tmp = point.DistanceTo(_end);
                    break;

                default:
                    tmp = _line.DistanceToPoint(point);
                    break;
            }

            return tmp;
        }

        /// <summary>
        /// Returns the intersection point between this <see cref="LineSegment"/> instance and an external <see cref="LineSegment"/> instance.
        /// </summary>
        /// <param name="other">An external <see cref="LineSegment"/> instance.</param>
        /// <returns>An intersection <see cref="Point"/>.</returns>
        public Point? GetIntersectionWith(LineSegment other)
        {
            Point? ip = null;

            // Equal slopes, or two vertical lines, count as parallel. Intercepts then separate
            // disjoint parallel segments from colinear ones.
            if (_line.Slope == other._line.Slope ||
                (_line.IsVertical && other._line.IsVertical)) //Parallel lines
            {
                if (_line.Intercept != other._line.Intercept)
                    return null;
                else //Colinear
                {
                    // startPosition is the position of other's start relative to this segment,
                    // and endPosition is the position of other's end.
                    var startPosition = GetPointPosition(other._start);
                    var endPosition = GetPointPosition(other._end);

                    // If both of other's endpoints fall on the same side outside this segment, the
                    // colinear segments cannot meet.
                    if (startPosition != LinePointPosition.On && endPosition == startPosition) //No intersection
                        return null;
                    // Returns the shared start when other shares it and extends away before it.
                    // For this segment from (0,0) to (4,0) and other from (0,0) to (-3,0),
                    // startPosition is On and endPosition is Start, so (0,0) is returned.
                    if (_start == other._start && endPosition == LinePointPosition.Start || _start == other._end && startPosition == LinePointPosition.Start)
                        return _start;
                    // In the same way, a shared end with other extending beyond it returns _end.
                    if (_end == other._start && endPosition == LinePointPosition.End || _end == other._end && startPosition == LinePointPosition.End)
                        return _end;

                    // Every other colinear arrangement reaches this exception, including segments
                    // that overlap along a stretch and a segment lying inside the other.
                    throw new InvalidOperationException("Unexpected line segments encountered!");
                }
            }
            else
            {
                // The Line overload already drops points outside this segment, and the check below
                // drops points outside other. A point is therefore returned only when it projects
                // within both segments.
                ip = GetIntersectionWith(other._line);
                if (ip != null && other.GetPointPosition((Point)ip) != LinePointPosition.On)
                    ip = null;
            }

            return ip;
        }

        /// <summary>
        /// Intersects this segment with an unbounded line. Distinct parallel lines give null, and
        /// colinear lines throw. Otherwise the lines' crossing point is kept only if it projects
        /// within this segment.
        /// </summary>
        public Point? GetIntersectionWith(Line other)
        {
            Point? ip;
            if (_line.Slope == other.Slope ||
                (_line.IsVertical && other.IsVertical)) //Parallel lines
            {
                if (_line.Intercept == other.Intercept) //Colinear
                    throw new InvalidOperationException("Parallel lines have no intersection!");
                ip = null;
            }
            else
                ip = _line.GetIntersectionWith(other);
            if (ip != null && GetPointPosition((Point)ip) != LinePointPosition.On)
                ip = null;
            return ip;
        }

        /// <summary>
        /// Gets the position of given <see cref="Point"/> instance relative to this <see cref="LineSegment"/> instance.
        /// </summary>
        /// <param name="point">A <see cref="Point"/> instance to calculate.</param>
        /// <returns>A <see cref="LinePointPosition"/> value that indicates where the point projects on the segment.</returns>
        private LinePointPosition GetPointPosition(Point point)
        {
            // dot is the point's projection onto the segment direction, scaled by the length
            // squared, so it runs from 0 at the start to len_sq at the end. For the segment from
            // (0,0) to (4,0), len_sq is 16. The point (5,1) gives 20 (End), (-1,3) gives -4
            // (Start), and (2,7) gives 8 (On).
            var BminusA = _end - _start;
            var PminusA = point - _start;
            var dot = (PminusA.X * BminusA.X) + (PminusA.Y * BminusA.Y);
            var len_sq = (BminusA.X * BminusA.X) + (BminusA.Y * BminusA.Y);
            // Only the position along the direction is tested, so On means the point projects
            // between the endpoints, not that it lies on the segment. When start equals end, both
            // dot and len_sq are 0, so every point is On.
            if (dot < 0)
                return LinePointPosition.Start;
            else if (dot > len_sq)
                return LinePointPosition.End;
            return LinePointPosition.On;
        }

        #region Overrides

        /// <summary>
        /// Determines whether the specified object is equal to current <see cref="LineSegment"/>.
        /// </summary>
        /// <param name="line1">Left value of operation.</param>
        /// <param name="line2">Right value of operation.</param>
        /// <returns><see langword="true"/> if the specified object is equal to current <see cref="LineSegment"/>; otherwise, <see langword="false"/>.</returns>
        public static bool operator ==(LineSegment line1, LineSegment line2)
        {
            // The same reference, including two nulls, is equal, and a single null is unequal.
            // Otherwise start must match start and end must match end, so a reversed segment is
            // not equal.
            if (ReferenceEquals(line1, line2))
                return true;
            if (line1 is null || line2 is null)
                return false;
            return line1._start == line2._start && line1._end == line2._end;
        }

        /// <summary>
        /// Determines whether the specified object is different with current <see cref="LineSegment"/>.
        /// </summary>
        /// <param name="line1">Left value of operation.</param>
        /// <param name="line2">Right value of operation.</param>
        /// <returns><see langword="true"/> if the specified object is different with current <see cref="LineSegment"/>; otherwise, <see langword="false"/>.</returns>
        public static bool operator !=(LineSegment line1, LineSegment line2) =>
            !(line1 == line2);

        /// <summary>
        /// Determines whether the specified object is equal to current <see cref="LineSegment"/>.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // null and objects that are not segments fail the type test. All other objects are
            // compared with the == operator.
            if (obj is not LineSegment)
                return false;
            return this == (LineSegment)obj;
        }

        /// <summary>
        /// Returns a hash code for current <see cref="LineSegment"/> instance.
        /// </summary>
        public override int GetHashCode() =>
            _start.GetHashCode() + _end.GetHashCode();

        /// <summary>
        /// Returns a <see cref="string"/> that represents current <see cref="object"/>.
        /// </summary>
        public override string ToString()
        {
            // The invariant culture applies to the outer format only; each endpoint prints as its
            // own ToString gives it.
            return string.Format(CultureInfo.InvariantCulture, "[{0}, {1}]", _start, _end);
        }

        #endregion
    }
}
