using System;

using telmeren.Math.Numerics.Interpolation;

namespace telmeren.Math.Numeric.Interp {
    /// <summary>
    /// Computes interpolation for 1d points.
    /// </summary>
    public class Interp1 {
        public enum InterpolationMethod { nearest, linear, cubic, spline };

        private Samples samples;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">x values</param>
        /// <param name="y">y values</param>
        public Interp1(double[] x, double[] y) {
            if (x.Length != y.Length) {
                throw new Exception("Number of x values (" + x.Length + ") is not equal to number of y values (" + y.Length + ")");
            }
            if (y.Length < 2) {
                throw new Exception("At least two points are needed for interpolation");
            }

            samples = new Samples(x, y);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">x values</param>
        /// <param name="y">y values</param>
        public Interp1(Math.Numerics.Vector x, Math.Numerics.Vector y) : this(x.ToArray(), y.ToArray()) {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="S">list of samples</param>
        public Interp1(Samples S) {
            samples = S;
        }

        /// <summary>
        /// Evaluates the interpolation with a given method
        /// </summary>
        /// <param name="xi">x value, where to evaluate the interpolation</param>
        /// <param name="Method">nearest, linear, cubic, spline</param>
        /// <returns></returns>
        public double Evaluate(double xi, InterpolationMethod Method = InterpolationMethod.linear) {
            double yi = 0;

            switch (Method) {
                case InterpolationMethod.nearest:
                    yi = EvaluateNearest(xi);
                    break;
                case InterpolationMethod.linear:
                    yi = EvaluateLinear(xi);
                    break;
                case InterpolationMethod.cubic:
                    throw new NotImplementedException();
                case InterpolationMethod.spline:
                    throw new NotImplementedException();
                default:
                    yi = EvaluateLinear(xi);
                    break;
            }

            return yi;
        }

        /// <summary>
        /// Evaluates the interpolation with a given method
        /// </summary>
        /// <param name="xi">x values, where to evaluate the interpolation</param>
        /// <param name="Method">nearest, linear, cubic, spline</param>
        /// <returns></returns>
        public double[] Evaluate(double[] xi, InterpolationMethod Method = InterpolationMethod.linear) {
            double[] yi = new double[xi.Length];

            for (int i = 0; i < xi.Length; i++) {
                yi[i] = Evaluate(xi[i], Method);
            }
            return yi;
        }

        private double EvaluateNearest(double xi) {

            int j = System.Math.Min(System.Math.Max(samples.Locate(xi), 0), samples.Count - 2);
            if (xi - samples[j].x <= samples[j + 1].x - xi) {
                return samples[j].y;
            } else {
                return samples[j + 1].y;
            }
        }

        private double EvaluateLinear(double xi) {

            if (xi <= samples[0].x) {
                return samples[0].y;
            }
            if (xi >= samples[samples.Count - 1].x) {
                return samples[samples.Count - 1].y;
            }

            int j = samples.Locate(xi);

            return LinearInterpolation.getValue(xi, samples[j].x, samples[j + 1].x, samples[j].y, samples[j + 1].y);
        }
    }
}
