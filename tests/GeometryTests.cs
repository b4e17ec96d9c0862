/*
 * Unit tests for two- and three-dimensional geometry: affine maps, segments and their
 * intersections, vectors, points and planes. Expected values come from small exact cases such as
 * 3-4-5 triangles, so each can be checked by hand.
 */
using System;
using telmeren.Math.Geometry;
using telmeren.Math.Geometry.D2;
using Xunit;
using D3 = telmeren.Math.Geometry.D3;

namespace telmeren.Math.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Order of the endpoints matters, as the equality test shows.
        /// </summary>
        private static LineSegment Segment(double x1, double y1, double x2, double y2) =>
            new LineSegment(new Point(x1, y1), new Point(x2, y2));

        [Fact]
        public void AffineTransformations()
        {
            double x = 1, y = 0;
            // The matrix coefficients come row by row, then the translation: [[0, -1], [1, 0]]
            // turns (1, 0) a quarter turn counterclockwise to (0, 1).
            new AffineTransformation2D(0, -1, 1, 0, 0, 0).Transform(ref x, ref y);
            Assert.Equal((0.0, 1.0), (x, y));

            x = 1; y = 2;
            // Scaling by 2 and 3, then shifting by (1, -1), maps (1, 2) to (3, 5).
            new AffineTransformation2D(new double[,] { { 2, 0 }, { 0, 3 } }, new double[] { 1, -1 }).Transform(ref x, ref y);
            Assert.Equal((3.0, 5.0), (x, y));
        }

        [Fact]
        public void LineSegmentLengthDistanceAndIntersections()
        {
            var s = Segment(0, 0, 4, 0);
            Assert.Equal(4, s.Length);
            // Distance is to the nearest point of the segment: past the end, (6, 0) is 2 from (4,
            // 0); above the middle it is the height 3; before the start, (-3, 4) is 5 from (0, 0).
            Assert.Equal(2, s.DistanceToPoint(new Point(6, 0)), 12);
            Assert.Equal(3, s.DistanceToPoint(new Point(2, 3)), 12);
            Assert.Equal(5, s.DistanceToPoint(new Point(-3, 4)), 12);
            Assert.Equal(new Point(2, 0), s.GetIntersectionWith(Segment(2, -1, 2, 1)));
            Assert.Equal(new Point(2, 0), s.GetIntersectionWith(Segment(0, -1, 4, 1)));
            // The lines meet at x = 5, beyond the segment's end, so there is no intersection; a
            // parallel segment gives none either.
            Assert.Null(s.GetIntersectionWith(Segment(5, -1, 5, 1)));
            Assert.Null(s.GetIntersectionWith(Segment(0, 1, 4, 1)));
            // Collinear segments touching only at an end return that shared point.
            Assert.Equal(new Point(0, 0), s.GetIntersectionWith(Segment(0, 0, -3, 0)));
            Assert.Equal(new Point(2, 0), s.GetIntersectionWith(Line.FromPoints(new Point(2, -1), new Point(2, 1))));
        }

        [Fact]
        public void VerticalLineSegments()
        {
            var s = Segment(0, 0, 0, 4);
            // Vertical segments work without a finite slope: parallel verticals give null and a
            // horizontal crossing at height 2 gives (0, 2).
            Assert.Null(s.GetIntersectionWith(Segment(1, 0, 1, 4)));
            Assert.Equal(new Point(0, 0), s.GetIntersectionWith(Segment(0, 0, 0, -3)));
            Assert.Equal(new Point(0, 2), s.GetIntersectionWith(Segment(-1, 2, 1, 2)));
            Assert.Equal(1, s.DistanceToPoint(new Point(-1, 3)), 12);
        }

        [Fact]
        public void LineSegmentErrorPaths()
        {
            var s = Segment(0, 0, 4, 0);
            // Collinear overlap has no single meeting point, so it throws, also against a Line
            // lying along the segment.
            Assert.Throws<InvalidOperationException>(() => s.GetIntersectionWith(Segment(1, 0, 6, 0)));
            Assert.Throws<InvalidOperationException>(() => s.GetIntersectionWith(Line.FromPoints(new Point(9, 0), new Point(7, 0))));
            Assert.Null(s.GetIntersectionWith(Segment(5, 0, 6, 0)));
            // (5, 1)-(6, 2) lies on y = x - 4, which crosses y = 0 at (4, 0), the end of s but
            // outside the other segment, so null.
            Assert.Null(s.GetIntersectionWith(Segment(5, 1, 6, 2)));
        }

        [Fact]
        public void LineSegmentEqualityEndsAndText()
        {
            var s = Segment(0, 0, 4, 0);
            Assert.True(s == Segment(0, 0, 4, 0));
            // Equality respects direction: the reversed segment differs.
            Assert.False(s == Segment(4, 0, 0, 0));
            Assert.True(s != null);
            Assert.True(s.Equals(Segment(0, 0, 4, 0)));
            Assert.False(s.Equals("segment"));
            Assert.Equal(s.GetHashCode(), Segment(0, 0, 4, 0).GetHashCode());
            Assert.Equal("[(0, 0), (4, 0)]", s.ToString());

            // P1 and P2 are System.Drawing.PointF and can be set in place; the segment becomes (0,
            // 0)-(0, 4), which is 1 from (1, 2).
            s.P2 = new System.Drawing.PointF(0, 4);
            Assert.Equal(new System.Drawing.PointF(0, 4), s.P2);
            Assert.Equal(1, s.DistanceToPoint(new Point(1, 2)), 12);
            s.P1 = new System.Drawing.PointF(0, 2);
            Assert.Equal(2, s.Length);
            // Start returns P1 and End returns P2, both as Points.
            Assert.Equal(new Point(0, 2), s.Start);
            Assert.Equal(new Point(0, 4), new LineSegment(new System.Drawing.PointF(1, 1), new System.Drawing.PointF(0, 4)).End);
        }

        [Fact]
        public void NormalizedLineSegmentEvaluates()
        {
            var s = new NormalizedLineSegment(new Point(1, 1), new Point(4, 5));
            // (1, 1) to (4, 5) spans 3 by 4, so length 5; Evaluate takes a fraction from 0 to 1,
            // and 0.5 gives the midpoint (2.5, 3).
            Assert.Equal(5, s.Length, 12);
            Assert.Equal(new Point(1, 1), s.Evaluate(0));
            Assert.Equal(new Point(2.5, 3), s.Evaluate(0.5));
            Assert.Equal(new Point(4, 5), s.Evaluate(1));
        }

        [Fact]
        public void Vectors2D()
        {
            var v = new Vector(3, 4);
            Assert.Equal(5, v.Length);
            Assert.False(v.IsUnit());
            Assert.Equal(11, v.Dot(new Vector(1, 2)));
            Assert.Equal(11, Vector.Dot(v, new Vector(1, 2)));
            // PerDot of (3, 4) and (1, 2) is 3·2 - 4·1 = 2, against the dot product 3 + 8 = 11.
            Assert.Equal(2, v.PerDot(new Vector(1, 2)));
            Assert.Equal(2, Vector.PerDot(v, new Vector(1, 2)));
            Assert.True(v + new Vector(1, 1) == new Vector(4, 5));
            Assert.True(v - new Vector(1, 1) == new Vector(2, 3));
            Assert.True(-v == new Vector(-3, -4));
            Assert.True(v * 2 == 2 * v && v * 2 == new Vector(6, 8));
            Assert.True(v / 2 == new Vector(1.5, 2));
            Assert.True(new Vector(new Point(3, 4)).Equals(v));
            Assert.True(new Vector(v) != Vector.xAxis);
            Assert.StartsWith("3", v.ToString());
            Assert.EndsWith("4", v.ToString());
            Assert.ThrowsAny<Exception>(() => v.GetHashCode());

            v.Normalize();
            Assert.True(v.IsUnit());
            Assert.Equal(0.6, v.X, 12);
            // A vector shorter than rounding noise becomes the zero vector when normalized.
            var zero = new Vector(1e-12, 0);
            zero.Normalize();
            Assert.True(zero == new Vector(0, 0));
            Assert.True(Vector.yAxis == new Vector(0, 1));
        }

        [Fact]
        public void PointsAndVectors3D()
        {
            var p = new D3.Point(1, 2, 3);
            var q = new D3.Point(4, 6, 3);
            Assert.True(p + q == new D3.Point(5, 8, 6));
            // q - p is (3, 4, 0), so the distance is 5 and its square 25.
            Assert.True(q - p == new D3.Point(3, 4, 0));
            Assert.True(-p == new D3.Point(-1, -2, -3));
            Assert.True(p * 2 == new D3.Point(2, 4, 6));
            Assert.True(p / 2 == new D3.Point(0.5, 1, 1.5));
            Assert.True(p != q && p.Equals(new D3.Point(p)) && !p.Equals(null));
            Assert.Equal(5, D3.Point.Distance(p, q));
            Assert.Equal(25, D3.Point.DistanceSquared(p, q));
            Assert.True(D3.Point.Origin.IsZero() && new D3.Point().IsZero());
            // Clean zeroes components that are only rounding noise; the point is not zero before,
            // since y is 2.
            var noisy = new D3.Point(1e-12, 2, -1e-13);
            Assert.False(noisy.IsZero());
            noisy.Clean();
            Assert.Equal(new double[] { 0, 2, 0 }, noisy.ToArray());

            var v = new D3.Vector(1, 2, 2);
            Assert.Equal(3, v.Length());
            Assert.Equal(9, v.LengthSquared());
            Assert.True(v * 2 == new D3.Vector(2, 4, 4));
            Assert.True(v / 2 == new D3.Vector(0.5, 1, 1));
            Assert.True(v + new D3.Vector(v) == new D3.Vector(2, 4, 4));
            Assert.True(v - v == new D3.Vector(0, 0, 0));
            Assert.True(-v != v);
            Assert.Equal(9, v.Dot(v));
            Assert.Equal(9, D3.Vector.Dot(v, v));
            // Cross products follow the right-hand rule: x × y = z and y × z = x.
            Assert.True(D3.Vector.xAxis().Cross(D3.Vector.yAxis()) == D3.Vector.zAxis());
            Assert.True(D3.Vector.Cross(D3.Vector.yAxis(), D3.Vector.zAxis()).Equals(D3.Vector.xAxis()));
            Assert.StartsWith("1", v.ToString());
            v.Normalize();
            Assert.True(v.IsUnit());
            Assert.Equal(1.0 / 3, v.X, 12);
        }

        [Fact]
        public void Planes()
        {
            // Coefficients a, b, c, d of ax + by + cz + d = 0 are scaled to a unit normal: 2z + 4
            // = 0 gives normal z and offset 4/2 = 2.
            var fromCoefficients = new D3.Plane(0, 0, 2, 4);
            Assert.True(fromCoefficients.Normal == D3.Vector.zAxis());
            Assert.Equal(2, fromCoefficients.Offset, 12);

            // Three points at z = 2 give z - 2 = 0, normal z and offset -2; the normal-with-point
            // and normal-with-offset forms must agree.
            var fromPoints = new D3.Plane(new D3.Vector(0, 0, 2), new D3.Vector(1, 0, 2), new D3.Vector(0, 1, 2));
            Assert.True(fromPoints.Normal == D3.Vector.zAxis());
            Assert.Equal(-2, fromPoints.Offset, 12);

            var fromNormal = new D3.Plane(D3.Vector.zAxis(), new D3.Point(5, 7, 2));
            Assert.True(fromNormal == fromPoints);
            Assert.True(fromNormal.Equals(new D3.Plane(fromNormal)));
            Assert.True(fromNormal != fromCoefficients);
            Assert.True(new D3.Plane(D3.Vector.zAxis(), -2.0) == fromPoints);

            // A zero normal, from zero coefficients or collinear points, equals the default plane.
            Assert.True(new D3.Plane(0, 0, 0, 4) == new D3.Plane());
            Assert.True(new D3.Plane(new D3.Vector(0, 0, 0), new D3.Vector(1, 1, 1), new D3.Vector(2, 2, 2)) == new D3.Plane());
        }
    }
}
