/*
 * Fits a least-squares line y = a + b·x incrementally from running sums of x, y, x², y² and xy.
 * Each AddXY call updates the sums and recomputes the public results, so they always reflect every
 * point added so far.
 */
namespace telmeren.Math.Numeric
{
    #region DOCU
    /*
    a and b values for linear regression
    Calc the linear equation Y = a + b * X
    */
    #endregion
    public class LinearRegression {
        private long sampleCount;
        private double sumX;
        private double sumY;
        private double sumXsqr;
        private double sumYsqr;
        private double sumXY;
        public double a;
        public double b;
        public double coefD;
        public double coefC;
        public double stdError;

        /// <summary>
        /// Reads only the first size pairs; a size of zero or less leaves every result at zero.
        /// </summary>
        public LinearRegression(double[] x, double[] y, int size) {
            a = b = sumX = sumY = sumXsqr = sumYsqr = sumXY = 0;
            sampleCount = 0;
            if (size > 0) {
                sampleCount = 0;
                for (long n = 0; n < size; n++) {
                    AddXY(x[n], y[n]);
                }
            }
        }
        
        public double EstimateY(double x) {
            return (a + b * x);
        }


        public void AddXY(double x, double y) {
            sampleCount = sampleCount + 1;

            sumX += x;
            sumY += y;
            sumXsqr += x * x;
            sumYsqr += y * y;
            sumXY += x * y;
            Calc();
        }


        private void Calc() {
            // With fewer than two points, the results keep their earlier values.
            if (sampleCount >= 2) {
                // The denominator n·Σx² − (Σx)² is zero when all x are equal. Example: (1,2),(2,4)
                // gives b = (2·10 − 6·3)/(2·5 − 9) = 2 and a = (6 − 2·3)/2 = 0.
                if (System.Math.Abs(sampleCount * sumXsqr - sumX * sumX) > float.Epsilon) {
                    b = (sampleCount * sumXY - sumY * sumX) / (sampleCount * sumXsqr - sumX * sumX);
                    a = (sumY - b * sumX) / sampleCount;

                    double explainedSum = b * (sumXY - (sumX * sumY / sampleCount));
                    double squaredSums = sumYsqr - sumY * sumY / sampleCount;
                    double unexplainedSum = squaredSums - explainedSum;

                    // coefD is explained over total sum of squares; coefC is its root, signed like
                    // b.
                    coefD = explainedSum / squaredSums;
                    coefC = System.Math.Sign(b) * System.Math.Sqrt(coefD);
                    // Uses n − 2 degrees of freedom.
                    if (sampleCount > 2) {
                        stdError = System.Math.Sqrt(unexplainedSum / (sampleCount - 2));
                    } else {
                        stdError = 0;
                    }

                } else {
                    a = b = coefD = coefC = stdError = 0;
                }
            }
        }
    }
}
