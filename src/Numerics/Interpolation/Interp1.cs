using System;

namespace telmeren.Math.Numerics.Interpolation
{
    /// <summary>
    /// Linear interpolator
    /// </summary>
    public class Interp1
    {
        private Samples samples;

        /// <summary>
        /// Construct an interpolator
        /// </summary>
        /// <param name="x">domain values</param>
        /// <param name="y">range values</param>
        public Interp1(double[] x, double[] y)
        {
            if (x.Length != y.Length) throw new Exception("Number of domain and range values must be equal.");
            if (y.Length < 2) throw new Exception("At least two samples must be specified.");

            this.samples = new Samples(x, y);
        }

        /// <summary>
        /// Construct an interpolator
        /// </summary>
        /// <param name="x">domain values</param>
        /// <param name="y">range values</param>
        public Interp1(Vector x, Vector y)
            : this(x.ToArray(), y.ToArray())
        {

        }

        /// <summary>
        /// Construct an interpolator
        /// </summary>
        /// <param name="S">samples</param>
        public Interp1(Samples S)
        {
            this.samples = S;
        }

        /// <summary>
        /// Interpolation methods
        /// </summary>
        public enum InterpolationMethod
        {
            nearest,
            linear,
            cubic,
            spline
        }

        /// <summary>
        /// Interpolate the function at some level
        /// </summary>
        /// <param name="xi">x values to interpolate at</param>
        public double Evaluate(double xi, InterpolationMethod Method = InterpolationMethod.linear)
        {
            double yi = 0;

            switch (Method)
            {
                case InterpolationMethod.nearest:
                    yi = getValueByNearest(xi);
                    break;

                case InterpolationMethod.cubic:
                    throw new NotSupportedException();

                case InterpolationMethod.spline:
                    throw new NotSupportedException();

                case InterpolationMethod.linear:
                default:
                    yi = getValueByLinear(xi);
                    break;
            }

            return yi;
        }

        /// <summary>
        /// Interpolate the function at some level
        /// </summary>
        /// <param name="xi">x values to interpolate at</param>
        public double[] Evaluate(double[] xi, InterpolationMethod Method = InterpolationMethod.linear)
        {
            double[] yi = new double[xi.Length];
            for (int i = 0; i < xi.Length; i++)
            {
                yi[i] = Evaluate(xi[i], Method);
            }

            return yi;
        }

        private double getValueByNearest(double xi)
        {
            int index = System.Math.Min(System.Math.Max(samples.Locate(xi), 0), samples.Count - 2);

            if (System.Math.Abs(xi - samples[index].x) <= System.Math.Abs(xi - samples[index + 1].x))
                return samples[index].y;
            else
                return samples[index + 1].y;
        }

        private double getValueByLinear(double xi)
        {
            // bounded data checking
            if (xi <= this.samples[0].x) return this.samples[0].y;
            if (xi >= this.samples[this.samples.Count - 1].x) return this.samples[this.samples.Count - 1].y;

            int index = samples.Locate(xi);

            return LinearInterpolation.getValue(
                xi, this.samples[index].x, this.samples[index + 1].x, this.samples[index].y, this.samples[index + 1].y);
        }
    }
}
