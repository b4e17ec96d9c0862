/*
 * Pins exact results from the numerics library on small data that can be checked by hand: linear
 * regression and line fitting, 1-D and 2-D interpolation, polynomials and Cholesky solving. Each
 * fact builds its own objects and shares only the static arrays X, Y and Z. Two parallel APIs are
 * compared: the types in telmeren.Math.Numerics and its sub-namespaces, and those reached through
 * the aliases Other and OtherInterp. Where they differ, as in out-of-range 2-D lookups, the
 * assertions record each one's behaviour.
 */
using System;
using System.Linq;
using telmeren.Math.Exceptions;
using telmeren.Math.Numerics;
using telmeren.Math.Numerics.CurveFit;
using telmeren.Math.Numerics.Interpolation;
using Xunit;
using Other = telmeren.Math.Numeric;
using OtherInterp = telmeren.Math.Numeric.Interp;

namespace telmeren.Math.Tests
{
    public class NumericsTests
    {
        /// <summary>
        /// y rises by 10 per unit up to x = 2, then by 20, so a linear lookup at x = 2.5 gives 30.
        /// </summary>
        private static readonly double[] X = { 0, 1, 2, 3 };
        private static readonly double[] Y = { 0, 10, 20, 40 };

        [Fact]
        public void LinearRegressionBothVersions()
        {
            // y = 1 + 2x exactly, so the residual is zero. The tuple shows that this type keeps
            // the intercept in a and the slope in b.
            var r = new LinearRegression(new double[] { 1, 2, 3, 4 }, new double[] { 3, 5, 7, 9 }, 4);
            Assert.Equal((1.0, 2.0), (r.a, r.b));
            Assert.Equal(1, r.coefD, 12);
            Assert.Equal(0, r.stdError, 6);
            Assert.Equal(11, r.EstimateY(5), 12);

            // By hand: the means are 2 and 2, Sxy = 1, Sxx = 2 and Syy = 2, so the slope is 0.5,
            // the intercept is 1 and coefD = 1/(2·2). Residuals -0.5, 1, -0.5 give SSE 1.5, and
            // stdError is sqrt(1.5/(n-2)) with n = 3.
            var o = new Other.LinearRegression(new double[] { 1, 2, 3 }, new double[] { 1, 3, 2 }, 3);
            Assert.Equal(0.5, o.b, 12);
            Assert.Equal(1, o.a, 12);
            Assert.Equal(0.25, o.coefD, 12);
            Assert.Equal(System.Math.Sqrt(1.5), o.stdError, 12);
            // AddXY refits on the larger data: with (4,4) the means become 2.5, Sxy = 4 and Sxx =
            // 5, so the slope moves to 0.8.
            o.AddXY(4, 4);
            Assert.Equal(0.8, o.b, 12);

            // Every x is equal, so Sxx is zero, and the expected result is a and b both zero.
            var flat = new LinearRegression(new double[] { 2, 2 }, new double[] { 1, 5 }, 2);
            Assert.Equal((0.0, 0.0), (flat.a, flat.b));
        }

        [Fact]
        public void Interp1FromArraysSamplesAndVectors()
        {
            var fromArrays = new Interp1(X, Y);
            Assert.Equal(30, fromArrays.Evaluate(2.5), 12);
            // Points outside [0,3] take the nearest end value (-1 gives 0, 9 gives 40) instead of
            // being extrapolated.
            Assert.Equal(new double[] { 0, 5, 40 }, fromArrays.Evaluate(new[] { -1, 0.5, 9 }));
            Assert.Equal(30, new Interp1(new Vector(X), new Vector(Y)).Evaluate(2.5), 12);
            // x is given out of order, yet the result is still 30, so each x stays paired with its
            // own y.
            Assert.Equal(30, new Interp1(new Samples(new double[] { 3, 0, 2, 1 }, new double[] { 40, 0, 20, 10 })).Evaluate(2.5), 12);
            Assert.Equal(20, new Interp1(new Samples(new[] { new System.Drawing.PointF(0, 0), new System.Drawing.PointF(4, 40) })).Evaluate(2), 12);
            Assert.Throws<NotSupportedException>(() => fromArrays.Evaluate(1, Interp1.InterpolationMethod.cubic));
            // Assert.Throws matches the exact type, so too few points and mismatched lengths must
            // throw plain Exception, not a subclass.
            Assert.Throws<Exception>(() => new Interp1(new double[] { 1 }, new double[] { 1 }));
            Assert.Throws<Exception>(() => new Interp1(X, new double[] { 1, 2 }));

            var other = new OtherInterp.Interp1(new Vector(X), new Vector(Y));
            Assert.Equal(30, other.Evaluate(2.5), 12);
            Assert.Equal(new double[] { 0, 40 }, other.Evaluate(new double[] { -1, 4 }));
            Assert.Equal(30, new OtherInterp.Interp1(new Samples(X, Y)).Evaluate(2.5), 12);
            // The other Interp1 throws NotImplementedException for spline, where this one throws
            // NotSupportedException for cubic.
            Assert.Throws<NotImplementedException>(() => other.Evaluate(1, OtherInterp.Interp1.InterpolationMethod.spline));
            Assert.Throws<Exception>(() => new OtherInterp.Interp1(new double[] { 1 }, new double[] { 1 }));
        }

        [Fact]
        public void NearestInterpolationAtTheEnds()
        {
            // 0.4 is nearer sample 0 and 0.6 is nearer sample 1. The points -1 and 4 clamp to the
            // end samples, and both implementations must agree.
            var xi = new double[] { -1, 0, 0.4, 0.6, 3, 4 };
            var expected = new double[] { 0, 0, 0, 10, 40, 40 };
            Assert.Equal(expected, new Interp1(X, Y).Evaluate(xi, Interp1.InterpolationMethod.nearest));
            Assert.Equal(expected, new OtherInterp.Interp1(X, Y).Evaluate(xi, OtherInterp.Interp1.InterpolationMethod.nearest));
        }

        /// <summary>
        /// Two rows (y = 0, 1) by three columns (x = 0, 1, 2). The assertions show that y indexes
        /// the first dimension and x the second.
        /// </summary>
        private static readonly double[,] Z = { { 0, 1, 2 }, { 10, 11, 12 } };

        [Fact]
        public void Interp2AllConstructors()
        {
            var fromVectors = new Interp2(new double[] { 0, 1, 2 }, new double[] { 0, 1 }, new double[] { 0.5, 1.5 }, new double[] { 0.5 });
            // Bilinear mixing at x = 0.5 gives 0.5 on row 0 and 10.5 on row 1, and halfway in y
            // these average to 5.5.
            Assert.Equal(5.5, fromVectors.getValue(Z, 0.5, 0.5), 12);
            Assert.Equal(12, fromVectors.getValue(Z, 2, 1), 12);
            Assert.Equal(7, fromVectors.getValue(Z, 2, 0.5), 12);
            Assert.Equal(11.5, fromVectors.getValue(Z, 1.5, 1), 12);
            // The result has one row per query y and one column per query x.
            Assert.Equal(new double[,] { { 5.5, 6.5 } }, fromVectors.getValues(Z));

            var samples = new MeshGrid(new double[] { 0, 1, 2 }, new double[] { 0, 1 });
            var points = new MeshGrid(new double[] { 1 }, new double[] { 0.5 });
            Assert.Equal(new double[,] { { 6 } }, new Interp2(samples, points).getValues(Z));
            Assert.Equal(new double[,] { { 6 } }, new Interp2(samples.X, samples.Y, points.X, points.Y).getValues(Z));

            // Size(3,2) is three columns by two rows. The result is 3×5, with one extra point
            // between each pair of neighbouring samples, so zi[1,1] lies at (0.5,0.5) and zi[2,4]
            // at (2,1).
            var fromSize = new Interp2(new System.Drawing.Size(3, 2), 1);
            double[,] zi = fromSize.getValues(Z);
            Assert.Equal(3, zi.GetLength(0));
            Assert.Equal(5, zi.GetLength(1));
            Assert.Equal(5.5, zi[1, 1], 12);
            Assert.Equal(12, zi[2, 4], 12);
        }

        [Fact]
        public void Interp2OutOfRange()
        {
            var samples = new MeshGrid(new double[] { 0, 1, 2 }, new double[] { 0, 1 });
            // Query points are checked when the object is built: x = 3 is above the sample maximum
            // 2, and y = -1 is below 0.
            Assert.Throws<OutOfRangeException>(() => new Interp2(samples, new MeshGrid(new double[] { 3 }, new double[] { 0 })));
            Assert.Throws<OutOfRangeException>(() => new Interp2(samples, new MeshGrid(new double[] { 1 }, new double[] { -1 })));
            Assert.Throws<RankException>(() => new Interp2(samples.X, new double[1, 1], samples.X, samples.Y));

            var interp = new Interp2(samples, samples);
            Assert.Throws<OutOfRangeException>(() => interp.getValue(Z, 3, 0));
            Assert.Throws<OutOfRangeException>(() => interp.getValue(Z, 1, 1.5));
            // With LimitToSampleData set, coordinates clamp to the sample edges instead of
            // throwing: (3,0) reads Z[0,2] and (-1,1.5) reads Z[1,0].
            interp.LimitToSampleData = true;
            Assert.Equal(2, interp.getValue(Z, 3, 0), 12);
            Assert.Equal(10, interp.getValue(Z, -1, 1.5), 12);
        }

        [Fact]
        public void OtherInterp2()
        {
            var grid = new double[] { 0.5, 1.5, 2.5 };
            var z = new double[,] { { 0, 1, 2 }, { 10, 11, 12 }, { 20, 21, 22 } };
            var interp = new OtherInterp.Interp2(grid, grid, z);
            Assert.Equal(5.5, interp.getValue(1, 1), 12);
            Assert.Equal(17, interp.getValue(2.5, 2), 12);
            Assert.Equal(11, interp.getValue(1.5, 1.5), 12);
            // Without the limit, this Interp2 extrapolates linearly. Row 0 rises 1 per unit of x,
            // so x = 5 gives 4.5. Column 0 rises 10 per unit of y, so y = -1.5 gives -20.
            Assert.Equal(4.5, interp.getValue(5, 0.5), 12);
            Assert.Equal(-20, interp.getValue(0.5, -1.5), 12);
            // The query coordinates come as paired 2-D arrays, giving (1,1) → 5.5 and (2.5,2.5) →
            // 22.
            Assert.Equal(new double[,] { { 5.5, 22 } }, interp.getValues(new double[,] { { 1, 2.5 } }, new double[,] { { 1, 2.5 } }));
            interp.LimitToSampleData = true;
            Assert.Equal(2, interp.getValue(5, 0.5), 12);
            Assert.Equal(0, interp.getValue(0.5, -1.5), 12);
            Assert.Equal(16.5, new OtherInterp.Interp2(new MeshGrid(grid, grid), z).getValue(2, 2), 12);
            Assert.Throws<RankException>(() => new OtherInterp.Interp2(grid, new double[] { 1, 2 }, z));
            // A non-square z also works: at x = 1.5 the rows give 1.5 and 11.5, which average to
            // 6.5 at y = 0.5.
            Assert.Equal(6.5, new OtherInterp.Interp2(new double[] { 0, 1, 2 }, new double[] { 0, 1 }, Z).getValue(1.5, 0.5), 12);
        }

        [Fact]
        public void Polynomials()
        {
            // Coefficients are in ascending powers: 1 + 2·2 + 3·4 = 17.
            var p = new Polynomial(new double[] { 1, 2, 3 });
            Assert.Equal(17, p.Evaluate(2));
            Assert.Equal(17, new Polynomial("1;2;3").Evaluate(2));
            // The empty entry after the final separator is ignored, which leaves 1 + 2x.
            Assert.Equal(5, new Polynomial("1;2;").Evaluate(2));
            Assert.Equal("1;2", new Polynomial("1;2;").ToString());
            Assert.Equal("1;2;3", p.ToString());
            Assert.Equal("1;0;3", new Polynomial(new double[] { 1, 0, 3 }).ToString());
            Assert.Equal("0;1", new Polynomial(new double[] { 0, 1 }).ToString());
            // ToString drops trailing zeros but keeps leading and interior ones, so the string
            // round-trips, as the 1 + 3·4 = 13 check shows.
            Assert.Equal("1;2", new Polynomial(new double[] { 1, 2, 0, 0 }).ToString());
            Assert.Equal(13, new Polynomial(new Polynomial(new double[] { 1, 0, 3 }).ToString()).Evaluate(2));
        }

        [Fact]
        public void CholeskyDecompositionSolves()
        {
            var a = new Matrix(new[] { new double[] { 4, 12, -16 }, new double[] { 12, 37, -43 }, new double[] { -16, -43, 98 } }, 3, 3);
            var chol = new CholeskyDecomposition(a);
            Assert.True(chol.SPD);
            Assert.Equal(new[] { new double[] { 2, 0, 0 }, new double[] { 6, 1, 0 }, new double[] { -8, 5, 3 } }, chol.GetL().Array);
            // A times a vector of ones is (0, 6, 39), so every component of the solution should be
            // 1.
            var x = chol.Solve(new Matrix(new[] { new double[] { 0 }, new double[] { 6 }, new double[] { 39 } }, 3, 1));
            for (int i = 0; i < 3; i++)
                Assert.Equal(1, x.GetElement(i, 0), 9);

            var small = new CholeskyDecomposition(new Matrix(new[] { new double[] { 4, 2 }, new double[] { 2, 3 } }, 2, 2))
                .Solve(new Matrix(new[] { new double[] { 2 }, new double[] { 1 } }, 2, 1));
            Assert.Equal(0.5, small.GetElement(0, 0), 12);
            Assert.Equal(0, small.GetElement(1, 0), 12);
        }

        [Fact]
        public void CholeskyDecompositionRefuses()
        {
            // The matrix is symmetric but indefinite (eigenvalues 3 and -1), and Solve on it
            // throws exactly SystemException.
            var notSpd = new CholeskyDecomposition(new Matrix(new[] { new double[] { 1, 2 }, new double[] { 2, 1 } }, 2, 2));
            Assert.False(notSpd.SPD);
            Assert.Throws<SystemException>(() => notSpd.Solve(new Matrix(2, 1)));
            // The matrix is not symmetric, so SPD is false even though its diagonal is positive.
            Assert.False(new CholeskyDecomposition(new Matrix(new[] { new double[] { 4, 1 }, new double[] { 2, 3 } }, 2, 2)).SPD);
            var spd = new CholeskyDecomposition(new Matrix(new[] { new double[] { 4, 2 }, new double[] { 2, 3 } }, 2, 2));
            Assert.Throws<ArgumentException>(() => spd.Solve(new Matrix(3, 1)));
        }

        [Fact]
        public void LinearFitAndGoodnessOfFit()
        {
            // Fit returns the slope in a and the intercept in b, the reverse of LinearRegression.
            LinearFit.Fit(new double[] { 1, 2, 3, 4 }, new double[] { 3, 5, 7, 9 }, out double a, out double b);
            Assert.Equal(2, a, 9);
            Assert.Equal(1, b, 9);
            LinearFit.Fit(new double[] { 0, 1, 2 }, new double[] { 0, 2, 1 }, out a, out b);
            Assert.Equal(0.5, a, 9);
            Assert.Equal(0.5, b, 9);

            // The goodness of the fitted line, at the same x.
            var fitted = new double[] { 0, 1, 2 }.Select(x => a * x + b).ToArray();
            // Observed values come first and fitted values second. SST around the mean 1 is 2, so
            // R² = 1 - 1.5/2. rmsError divides SSE by n = 3, not n - 2.
            LinearFit.GoodnessOfFit(new double[] { 0, 2, 1 }, fitted, out double sse, out double rsquare, out double rmsError);
            Assert.Equal(1.5, sse, 12);
            Assert.Equal(0.25, rsquare, 12);
            Assert.Equal(System.Math.Sqrt(0.5), rmsError, 12);
        }
    }
}
