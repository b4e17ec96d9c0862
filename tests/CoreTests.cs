/*
 * Unit tests that pin down numeric helpers with small inputs whose results can be worked by hand:
 * complex arithmetic, array conversion, correlation of equal-sized arrays, ranges, interpolation,
 * mesh grids, image moments and moving averages. The Row and Column helpers round to twelve places
 * before comparing.
 */
using System;
using System.Drawing;
using telmeren.Math;
using Xunit;

namespace telmeren.Math.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ComplexArithmeticAndParts()
        {
            var a = new Complex(1, 2);
            var b = new Complex(3, 4);
            Assert.Equal(new Complex(4, 6), a + b);
            Assert.Equal(new Complex(-2, -2), a - b);
            Assert.Equal(new Complex(-5, 10), a * b);
            // (1+2i)/(3+4i) = (1+2i)(3-4i)/25 = (11+2i)/25, hence 0.44 and 0.08.
            var q = a / b;
            Assert.Equal(0.44, q.Re, 12);
            Assert.Equal(0.08, q.Im, 12);
            Assert.Throws<DivideByZeroException>(() => a / Complex.Zero);
            Assert.Equal(5, b.Magnitude, 12);
            Assert.Equal(25, b.SquaredMagnitude, 12);
            // Phase follows atan2 over (-π, π], so (-1, 0) gives π and (-1, -1) gives -3π/4 rather
            // than 5π/4.
            Assert.Equal(System.Math.PI / 4, new Complex(1, 1).Phase, 12);
            Assert.Equal(System.Math.PI, new Complex(-1, 0).Phase, 12);
            Assert.Equal(-3 * System.Math.PI / 4, new Complex(-1, -1).Phase, 12);
            Assert.Equal(-System.Math.PI / 2, new Complex(0, -2).Phase, 12);
            // Text uses j for the imaginary unit and carries the sign of the imaginary part.
            Assert.Equal("1-2j", new Complex(1, -2).ToString());
            Assert.Equal("3+4j", b.ToString());
        }

        [Fact]
        public void ConvertArrays()
        {
            Assert.Equal(new float[] { 1.5f, 2f }, Convert.ToFloat(new double[] { 1.5, 2 }));
            Assert.Equal(new float[,] { { 1, 2 }, { 3, 4 } }, Convert.ToFloat(new double[,] { { 1, 2 }, { 3, 4 } }));
            // A null one-dimensional array converts to null rather than throwing.
            Assert.Null(Convert.ToFloat((double[])null));
            // Each inner array becomes one row, the first index of the rectangular result, and
            // converting back restores the rows.
            double[,] m = Convert.ToArray(new[] { new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 } });
            Assert.Equal(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, m);
            double[][] back = Convert.ToArray(m);
            Assert.Equal(new double[] { 4, 5, 6 }, back[1]);
        }

        [Fact]
        public void CrossCorrelationGivesCorrelationAndNormalizedCopies()
        {
            var image = new double[,] { { 1, 2 }, { 3, 4 } };
            var cc = new CrossCorrelation(image, new double[,] { { 2, 4 }, { 6, 8 } });
            // The normalized copies stay null until Apply runs.
            Assert.Null(cc.ImageNormalize);
            // With the means 2.5 and 5 removed, as the next two asserts show, the centred products
            // sum to 10 and √5·√20 = 10, giving 1.
            Assert.Equal(1, cc.Apply(), 6);
            Assert.Equal(new double[,] { { -1.5, -0.5 }, { 0.5, 1.5 } }, cc.ImageNormalize);
            Assert.Equal(new double[,] { { -3, -1 }, { 1, 3 } }, cc.TemplateNormalize);
            // A reversed template gives the same magnitude with opposite sign.
            Assert.Equal(-1, new CrossCorrelation(image, new double[,] { { 8, 6 }, { 4, 2 } }).Apply(), 6);
            // Arrays of three rows by two columns show that non-square input is accepted.
            Assert.Equal(0.191943, new CrossCorrelation(new double[,] { { 1, 3 }, { 5, 7 }, { 2, 2 } },
                new double[,] { { 2, 1 }, { 4, 3 }, { 0, 6 } }).Apply(), 6);
        }

        [Fact]
        public void CrossCorrelation2GivesMeanSquaredDifference()
        {
            var image = new double[,] { { 1, 2 }, { 3, 4 } };
            // Differences 1, 2, 3, 4 square to 1, 4, 9, 16 with mean 30/4 = 7.5; identical arrays
            // give 0.
            Assert.Equal(7.5, new CrossCorrelation2(image, new double[,] { { 2, 4 }, { 6, 8 } }).Apply(), 12);
            Assert.Equal(0, new CrossCorrelation2(image, image).Apply(), 12);
        }

        [Fact]
        public void Ranges()
        {
            var d = new DoubleRange(2, 6);
            Assert.Equal(4, d.Length);
            Assert.Equal(4, d.Mean);
            // Both bounds count as inside.
            Assert.True(d.IsInside(2) && d.IsInside(6));
            Assert.False(d.IsInside(6.5));
            Assert.True(d.IsInside(new DoubleRange(3, 5)));
            // A range is inside only if both its ends are, and a range enclosing the other still
            // counts as overlapping.
            Assert.False(d.IsInside(new DoubleRange(3, 7)));
            Assert.True(d.IsOverlapping(new DoubleRange(5, 9)));
            Assert.False(d.IsOverlapping(new DoubleRange(7, 9)));
            Assert.True(d.IsOverlapping(new DoubleRange(0, 10)));

            var r = new IntRange(0, 10);
            // Length is max minus min, 10, not the count of 11 integers.
            Assert.Equal(10, r.Length);
            Assert.True(r.IsInside(10));
            Assert.False(r.IsInside(-1));
            Assert.True(r.IsInside(new IntRange(0, 10)));
            Assert.False(r.IsInside(new IntRange(5, 11)));
            Assert.True(r.IsOverlapping(new IntRange(8, 15)));
            Assert.False(r.IsOverlapping(new IntRange(11, 15)));
            Assert.True(new IntRange(3, 5).IsOverlapping(r));
            Assert.False(new IntRange(3, 5).IsOverlapping(new IntRange(6, 8)));
        }

        [Fact]
        public void LinearBilinearTrilinear()
        {
            // 1.5 is halfway from 1 to 2, so halfway from 10 to 20; at the centre of a square or
            // cube cell the result is the corner mean, (0+2+3+5)/4 = 2.5 and 32/8 = 4.
            Assert.Equal(15, LinearInterpolation.getValue(1.5, 1, 2, 10, 20), 12);
            Assert.Equal(2.5, LinearInterpolation.getValue(0.5, 0.5, 0, 1, 0, 1, 0, 2, 3, 5), 12);
            Assert.Equal(4, LinearInterpolation.getValue(0.5, 0.5, 0.5, 0, 1, 0, 1, 0, 1, 0, 2, 2, 4, 4, 6, 6, 8), 12);
            // The float overloads must match the double ones.
            Assert.Equal(15f, LinearInterpolation.getValue(1.5f, 1f, 2f, 10f, 20f), 5);
            Assert.Equal(2.5f, LinearInterpolation.getValue(0.5f, 0.5f, 0f, 1f, 0f, 1f, 0f, 2f, 3f, 5f), 5);
            Assert.Equal(4f, LinearInterpolation.getValue(0.5f, 0.5f, 0.5f, 0f, 1f, 0f, 1f, 0f, 1f, 0f, 2f, 2f, 4f, 4f, 6f, 6f, 8f), 5);
        }

        [Fact]
        public void MeshGrids()
        {
            var grid = new MeshGrid(new double[] { 1, 2, 3 }, new double[] { 10, 20 });
            // X repeats the x values on every row and Y repeats each y value along its row, one
            // row per y.
            Assert.Equal(new double[,] { { 1, 2, 3 }, { 1, 2, 3 } }, grid.X);
            Assert.Equal(new double[,] { { 10, 10, 10 }, { 20, 20, 20 } }, grid.Y);

            // One point is inserted in the middle of each interval, so x 1, 2, 3 becomes 1, 1.5,
            // 2, 2.5, 3 and y 10, 20 becomes 10, 15, 20.
            var finer = MeshGrid.CreateNewGrid(grid, 1);
            Assert.Equal(new double[] { 1, 1.5, 2, 2.5, 3 }, Row(finer.X, 0));
            Assert.Equal(new double[] { 10, 15, 20 }, Column(finer.Y, 0));
            var uneven = MeshGrid.CreateNewGrid(new MeshGrid(new double[] { 0, 1, 3 }, new double[] { 0, 2 }), 1);
            // Midpoints are taken per interval, so unequal spacing stays unequal: 0, 1, 3 gives 0,
            // 0.5, 1, 2, 3.
            Assert.Equal(new double[] { 0, 0.5, 1, 2, 3 }, Row(uneven.X, 0));
            Assert.Equal(new double[] { 0, 1, 2 }, Column(uneven.Y, 0));

            // From 0 to 1 in steps of 0.4 the end 1 still follows 0.8, though it is not a whole
            // step away.
            var made = MeshGrid.CreateNewGrid(0, 0.4, 1, 0, 0.5, 1);
            Assert.Equal(new double[] { 0, 0.4, 0.8, 1 }, Row(made.X, 0));
            Assert.Equal(new double[] { 0, 0.5, 1 }, Column(made.Y, 0));
        }

        [Fact]
        public void MomentsOfImages()
        {
            // A horizontal bar of three pixels weighs columns 0, 1 and 2 equally; its Length
            // 0.8165 is √(2/3), the standard deviation of those positions, and its Width is 0
            // since the rows do not spread.
            var bar = new Moments(new double[,] { { 0, 0, 0 }, { 1, 1, 1 }, { 0, 0, 0 } });
            Assert.Equal(new PointF(1, 1), bar.Centroid);
            Assert.Equal(0.8165, bar.Length, 3);
            Assert.Equal(0, bar.Width, 3);
            Assert.Equal(0, bar.Orientation, 3);
            Assert.Equal("3", bar.Information["Sum"]);

            // Orientation is in degrees: 0 for a horizontal bar, 90 for a vertical one.
            Assert.Equal(90, new Moments(new double[,] { { 0, 1, 0 }, { 0, 1, 0 }, { 0, 1, 0 } }).Orientation, 5);

            var diagonal = new Moments(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } });
            // Along the diagonal both coordinates have variance 2/3 and covariance 2/3, so the
            // spread along the line is √(4/3) = 1.1547 and across it 0.
            Assert.Equal(1.1547, diagonal.Length, 3);
            Assert.Equal(0, diagonal.Width, 3);
            Assert.Equal(45, diagonal.Orientation, 5);
            // Information holds its figures as text keyed by name.
            Assert.Equal("45", diagonal.Information["Orientation"]);
            Assert.Equal(-45, new Moments(new double[,] { { 0, 0, 1 }, { 0, 1, 0 }, { 1, 0, 0 } }).Orientation, 3);
            // The 12 by 12 anti-diagonal must tilt to -45 degrees, and a row of 0.1 weights must
            // behave like unit weights.
            var antiDiagonal = new double[12, 12];
            var row = new double[9, 9];
            for (int i = 0; i < 12; i++)
                antiDiagonal[i, 11 - i] = 1;
            for (int i = 0; i < 9; i++)
                row[3, i] = 0.1;
            var line = new Moments(antiDiagonal);
            Assert.Equal(0, line.Width, 3);
            Assert.Equal(-45, line.Orientation, 3);
            Assert.Equal(0, new Moments(row).Width, 3);
            Assert.Equal(0, new Moments(row).Orientation, 3);

            var corner = new double[4, 4];
            corner[3, 3] = 1;
            // A single pixel has no spread, so Length and Width are 0 and the centroid is the
            // pixel itself.
            var dot = new Moments(corner);
            Assert.Equal(new PointF(3, 3), dot.Centroid);
            Assert.Equal(0, dot.Length, 3);
            Assert.Equal(0, dot.Width, 3);

            // With all weights zero the centroid is expected at half the width and height, (2/2,
            // 4/2) = (1, 2), with x from columns and y from rows.
            var empty = new Moments(new double[4, 2]);
            Assert.Equal(new PointF(1, 2), empty.Centroid);
            Assert.Equal(0, empty.Length);
        }

        [Fact]
        public void MovingAverages()
        {
            var avg = new MovingAverage(3);
            // While filling, the average covers the values so far, (1+2)/2 = 1.5; once full the
            // oldest drops out, so after 4 it is (2+3+4)/3 = 3.
            Assert.Equal(1, avg.AddValue(1));
            Assert.Equal(1.5, avg.AddValue(2));
            Assert.Equal(2, avg.AddValue(3));
            Assert.Equal(3, avg.AddValue(4));
            Assert.Equal(3, avg.Average);
            // NaN is refused with an exception.
            Assert.Throws<ArgumentOutOfRangeException>(() => avg.AddValue(double.NaN));
            // Clear empties the window, so the next value stands alone.
            avg.Clear();
            Assert.Equal(10, avg.AddValue(10));

            var shorts = new MovingAverageShort(3);
            shorts.AddValue(1);
            // Short averages drop the fraction: (1+2)/2 gives 1.
            Assert.Equal(1, shorts.AddValue(2));
            Assert.Equal(2, shorts.AddValue(3));
            Assert.Equal(3, shorts.AddValue(4));
            shorts.Clear();
            // After Clear the average reads 0 before any value is added.
            Assert.Equal(0, shorts.Average);
            Assert.Equal(7, shorts.AddValue(7));
        }

        [Fact]
        public void MovingAverageShortReplacesASpike()
        {
            var shorts = new MovingAverageShort(4);
            for (int i = 0; i < 4; i++)
                shorts.AddValue(100);
            // The 9000 counts once, (3·100 + 9000)/4 = 2325, and the next 100 returns 100, so the
            // spike has left the window rather than staying four more values.
            Assert.Equal(2325, shorts.AddValue(9000));
            Assert.Equal(100, shorts.AddValue(100));

            var filling = new MovingAverageShort(10);
            for (int i = 0; i < 4; i++)
                Assert.Equal(100, filling.AddValue(100));
            // With four 100s in a window of ten the spike gives (4·100 + 9000)/5 = 1880; every
            // later 100 returns 100, so it is not kept.
            Assert.Equal(1880, filling.AddValue(9000));
            for (int i = 0; i < 12; i++)
                Assert.Equal(100, filling.AddValue(100));

            // After Clear the spike check starts afresh, as in a new instance.
            var cleared = new MovingAverageShort(5);
            var fresh = new MovingAverageShort(5);
            foreach (short v in new short[] { 0, 0, 0, 0, 10000 })
                cleared.AddValue(v);
            cleared.Clear();
            for (short v = 0; v <= 60; v += 10)
                Assert.Equal(fresh.AddValue(v), cleared.AddValue(v));
            Assert.Equal(fresh.Average, cleared.Average);
        }

        /// <summary>
        /// Rounding to twelve places hides floating-point noise in stepped values such as 2 × 0.4.
        /// </summary>
        private static double[] Row(double[,] m, int row)
        {
            var r = new double[m.GetLength(1)];
            for (int j = 0; j < r.Length; j++)
                r[j] = System.Math.Round(m[row, j], 12);
            return r;
        }

        private static double[] Column(double[,] m, int col)
        {
            var c = new double[m.GetLength(0)];
            for (int i = 0; i < c.Length; i++)
                c[i] = System.Math.Round(m[i, col], 12);
            return c;
        }
    }
}
