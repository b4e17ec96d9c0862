/*
 * Checks contour tracing on small grids by summarising each result and by two rules every result
 * must keep: no point belongs to two isobars, and each point's Parent is the isobar that holds it.
 */
using System.Collections.Generic;
using System.Linq;
using telmeren.Math.IsoBars;
using Xunit;

namespace telmeren.Math.Tests
{
    public class IsobarTests
    {
        // One line per isobar: open or closed, its value and its point count, in a fixed order.
        private static string[] Summary(IEnumerable<Isobar> isobars) =>
            isobars.Select(i => $"{(i.IsClosed ? "closed" : "open")} {i.Value} x{i.Points.Length}").OrderBy(s => s).ToArray();

        private static List<Isobar> Create(double[,] data)
        {
            var isobars = Isobar.CreateIsobars(data);
            var points = isobars.SelectMany(i => i.Points).ToList();
            // A duplicate would mean one crossing was traced twice.
            Assert.Equal(points.Count, points.Distinct().Count());
            Assert.All(isobars, i => Assert.All(i.Points, p => Assert.Same(i, p.Parent)));
            return isobars;
        }

        [Fact]
        public void OpenIsobarsAcrossAGrid()
        {
            // Values rise by one per column, so levels 1, 2 and 3 each cross all three rows once
            // and form an open line of three points.
            var isobars = Create(new double[,] { { 0, 1, 2, 3 }, { 0, 1, 2, 3 }, { 0, 1, 2, 3 } });
            Assert.Equal(new[] { "open 1 x3", "open 2 x3", "open 3 x3" }, Summary(isobars));
            var one = isobars.Single(i => i.Value == 1).Points.OrderBy(p => p.Coordinate.X).ToArray();
            Assert.Equal(new[] { new Coordinate(0, 0), new Coordinate(1, 0), new Coordinate(2, 0) }, one.Select(p => p.Coordinate));
            // Location.X follows the first array index and Location.Y the second, so level 1 lies
            // at y = 1 in every row.
            Assert.Equal(new[] { new System.Drawing.PointF(0, 1), new System.Drawing.PointF(1, 1), new System.Drawing.PointF(2, 1) }, one.Select(p => p.Location));

            Assert.Equal(new[] { "open 1 x3", "open 2 x3", "open 3 x3" }, Summary(Create(new double[,] { { 3, 3, 3 }, { 2, 2, 2 }, { 1, 1, 1 }, { 0, 0, 0 } })));
            Assert.Equal(new[] { "open 1 x4", "open 2 x4", "open 3 x4" }, Summary(Create(new double[,] { { 0, 0, 0, 0 }, { 1, 1, 1, 1 }, { 2, 2, 2, 2 }, { 3, 3, 3, 3 } })));

            // Levels below zero: each level at the y where it lies between the row's ends.
            (int, float)[] Levels(double[,] data) => Create(data).SelectMany(i => i.Points.Select(p => (i.Value, p.Location.Y))).Distinct().OrderBy(l => l).ToArray();
            // In the row -0.5, 1.5 level 0 lies 0.5/2 = 0.25 along and level 1 at 0.75; shifting
            // all values by -2 moves the level numbers, not the positions.
            Assert.Equal(new[] { (0, 0.25f), (1, 0.75f) }, Levels(new double[,] { { -0.5, 1.5 }, { -0.5, 1.5 } }));
            Assert.Equal(new[] { (-2, 0.25f), (-1, 0.75f) }, Levels(new double[,] { { -2.5, -0.5 }, { -2.5, -0.5 } }));
        }

        [Fact]
        public void OpenIsobarRunsInOrderAndInterpolatesItsLocation()
        {
            var isobar = Create(new double[,] { { 0, 0, 0 }, { 4, 0, 0 }, { 4, 4, 0 } }).Single(i => i.Value == 1);
            Assert.False(isobar.IsClosed);
            // Points come in walk order, each interpolated on a grid edge: between 0 at (0, 0) and
            // 4 at (1, 0) level 1 sits a quarter along, at (0.25, 0).
            Assert.Equal(new[] { new System.Drawing.PointF(2, 1.75f), new System.Drawing.PointF(1.25f, 1), new System.Drawing.PointF(1, 0.75f), new System.Drawing.PointF(0.25f, 0) },
                isobar.Points.Select(p => p.Location));
        }

        [Fact]
        public void ClosedIsobarsRoundAPlateau()
        {
            var isobars = Create(new double[,] { { 0, 0, 0, 0 }, { 0, 2, 2, 0 }, { 0, 2, 2, 0 }, { 0, 0, 0, 0 } });
            // Around the 2 by 2 plateau each level crosses the eight edges leaving it and closes.
            Assert.Equal(new[] { "closed 1 x8", "closed 2 x8" }, Summary(isobars));
        }

        [Fact]
        public void ClosedIsobarsRoundARingAndAPeak()
        {
            var data = new double[,] { { 5, 5, 5, 5, 5 }, { 5, 1, 1, 1, 5 }, { 5, 1, 5, 1, 5 }, { 5, 1, 1, 1, 5 }, { 5, 5, 5, 5, 5 } };
            // Levels 2 to 5 each give an outer loop of 12 points and an inner loop of 4 around the
            // centre cell.
            var expected = Enumerable.Range(2, 4).SelectMany(v => new[] { $"closed {v} x12", $"closed {v} x4" }).OrderBy(s => s).ToArray();
            Assert.Equal(expected, Summary(Create(data)));
            // The jagged-array overload with its two out values must give the same isobars.
            Assert.Equal(expected, Summary(Isobar.CreateIsobars(Convert.ToArray(data), out _, out _).ToList()));
        }
    }
}
