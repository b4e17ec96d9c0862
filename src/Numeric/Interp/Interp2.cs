using telmeren.Math.Numerics;
namespace telmeren.Math.Numeric.Interp {
    /// <summary>
    /// Computes interpolation for 2d points.
    /// </summary>
    public class Interp2 {
        private double dx;
        private double dy;

        /// <summary>
        /// If true, values are automatically limited to range of samples.
        /// If false, extrapolation takes place if x or y-values are outside
        /// the range of the samples.
        /// </summary>
        public bool LimitToSampleData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">x values</param>
        /// <param name="y">y values</param>
        /// <param name="z">z values</param>
        public Interp2(double[] x, double[] y, double[,] z) {
            if (z.GetLength(0) != y.Length || z.GetLength(1) != x.Length) {
                throw new System.RankException();
            }

            MeshGrid samples = new MeshGrid(x, y);
            X = samples.X;
            Y = samples.Y;
            Z = z;

            calcRange();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="samples">x, y values as samples (2d array)</param>
        /// <param name="z">z values</param>
        public Interp2(MeshGrid samples, double[,] z) {
            X = samples.X;
            Y = samples.Y;
            Z = z;

            calcRange();
        }

        /// <summary>
        /// X-Values
        /// </summary>
        public double[,] X { get; private set; }
        /// <summary>
        /// Y-Values
        /// </summary>
        public double[,] Y { get; private set; }
        /// <summary>
        /// Z-Values
        /// </summary>
        public double[,] Z { get; private set; }


        public double XMin { get; private set; }
        public double XMax { get; private set; }
        public double YMin { get; private set; }
        public double YMax { get; private set; }

        private void calcRange() {

            XMin = X[0, 0];
            XMax = X[0, X.GetLength(1) - 1];
            YMin = Y[0, 0];
            YMax = Y[Y.GetLength(0) - 1, 0];
            dx = X[0, 1] - X[0, 0];
            dy = Y[1, 0] - Y[0, 0];

        }

        /// <summary>
        /// Gets interpolated value for specified x,y location.
        /// </summary>
        /// <param name="xi">X location to evaluate</param>
        /// <param name="yi">Y location to evaluate</param>
        /// <returns>Value of z at (xi, yi)</returns>
        public double getValue(double xi, double yi) {
            int i = 0;
            int j = 0;
            if (LimitToSampleData) {
                xi = System.Math.Min(System.Math.Max(xi, XMin), XMax);
                yi = System.Math.Min(System.Math.Max(yi, YMin), YMax);
            }
            if (xi >= XMin && xi <= XMax) {
                i = (int)((xi - XMin) / dx);
            }
            else {
                if (xi < XMin) {
                    i = 0;
                }
                if (xi > XMax) {
                    i = X.GetLength(1) - 2;
                }
            }
            if (yi >= YMin && yi <= YMax) {
                j = (int)((yi - YMin) / dy);
            }
            else {
                if (yi < YMin) {
                    j = 0;
                }
                if (yi > YMax) {
                    j = Y.GetLength(0) - 2;
                }
            }




            if (xi == X[j, i]) {
                if (yi == Y[j, i]) {
                    return Z[j, i];
                }
                else {
                    return LinearInterpolation.getValue(yi, Y[j, i], Y[j + 1, i], Z[j, i], Z[j + 1, i]);
                }
            }
            else {
                if (yi == Y[j, i]) {
                    return LinearInterpolation.getValue(xi, X[j, i], X[j, i + 1], Z[j, i], Z[j, i + 1]);
                }
                else {
                    return LinearInterpolation.getValue(xi, yi,
                        X[j, i], X[j, i + 1], Y[j, i], Y[j + 1, i],
                        Z[j, i], Z[j + 1, i], Z[j, i + 1], Z[j + 1, i + 1]);
                }
            }

        }

        /// <summary>
        /// Gets interpolated values for x,y-matrices
        /// </summary>
        /// <param name="xi">X location to evaluate</param>
        /// <param name="yi">Y location to evaluate</param>
        /// <returns></returns>
        public double[,] getValues(double[,] xi, double[,] yi) {
            int n = xi.GetLength(0);
            int m = xi.GetLength(1);


            double[,] zi = new double[n, m];
            for (int i = 0; i < n; i++) {
                for (int j = 0; j < m; j++) {
                    zi[i, j] = getValue(xi[i, j], yi[i, j]);
                }
            }
            return zi;
        }
    }
}
