using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace telmeren.Math
{
    /// <summary>
    /// Provides static methods for linear interpolation.
    /// </summary>
    public static class LinearInterpolation
    {
        /// <summary>
        /// Performs a linear interpolation between two values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="q0">The first known value.</param>
        /// <param name="q1">The second known value.</param>
        /// <returns>The interpolated value.</returns>
        public static double getValue(double x, double x0, double x1, double q0, double q1)
        {
            return q0 + (x - x0) * ((q1 - q0) / (x1 - x0));
        }

        /// <summary>
        /// Performs a bilinear interpolation between four values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="y">The y-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="y0">The y-coordinate of the first known value.</param>
        /// <param name="y1">The y-coordinate of the second known value.</param>
        /// <param name="q00">The value at (x0, y0).</param>
        /// <param name="q01">The value at (x0, y1).</param>
        /// <param name="q10">The value at (x1, y0).</param>
        /// <param name="q11">The value at (x1, y1).</param>
        /// <returns>The interpolated value.</returns>
        public static double getValue(double x, double y, double x0, double x1, double y0, double y1, double q00, double q01, double q10, double q11)
        {
            double a = getValue(x, x0, x1, q00, q10);
            double b = getValue(x, x0, x1, q01, q11);
            return getValue(y, y0, y1, a, b);
        }

        /// <summary>
        /// Performs a trilinear interpolation between eight values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="y">The y-coordinate of the value to interpolate.</param>
        /// <param name="z">The z-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="y0">The y-coordinate of the first known value.</param>
        /// <param name="y1">The y-coordinate of the second known value.</param>
        /// <param name="z0">The z-coordinate of the first known value.</param>
        /// <param name="z1">The z-coordinate of the second known value.</param>
        /// <param name="q000">The value at (x0, y0, z0).</param>
        /// <param name="q010">The value at (x0, y1, z0).</param>
        /// <param name="q100">The value at (x1, y0, z0).</param>
        /// <param name="q110">The value at (x1, y1, z0).</param>
        /// <param name="q001">The value at (x0, y0, z1).</param>
        /// <param name="q011">The value at (x0, y1, z1).</param>
        /// <param name="q101">The value at (x1, y0, z1).</param>
        /// <param name="q111">The value at (x1, y1, z1).</param>
        /// <returns>The interpolated value.</returns>
        public static double getValue(double x, double y, double z, double x0, double x1, double y0, double y1, double z0, double z1, double q000, double q010, double q100, double q110, double q001, double q011, double q101, double q111)
        {
            double a = getValue(x, y, x0, x1, y0, y1, q000, q010, q100, q110);
            double b = getValue(x, y, x0, x1, y0, y1, q001, q011, q101, q111);
            return getValue(z, z0, z1, a, b);
        }

        /// <summary>
        /// Performs a linear interpolation between two values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="q0">The first known value.</param>
        /// <param name="q1">The second known value.</param>
        /// <returns>The interpolated value.</returns>
        public static float getValue(float x, float x0, float x1, float q0, float q1)
        {
            return q0 + (x - x0) * ((q1 - q0) / (x1 - x0));
        }

        /// <summary>
        /// Performs a bilinear interpolation between four values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="y">The y-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="y0">The y-coordinate of the first known value.</param>
        /// <param name="y1">The y-coordinate of the second known value.</param>
        /// <param name="q00">The value at (x0, y0).</param>
        /// <param name="q01">The value at (x0, y1).</param>
        /// <param name="q10">The value at (x1, y0).</param>
        /// <param name="q11">The value at (x1, y1).</param>
        /// <returns>The interpolated value.</returns>
        public static float getValue(float x, float y, float x0, float x1, float y0, float y1, float q00, float q01, float q10, float q11)
        {
            float a = getValue(x, x0, x1, q00, q10);
            float b = getValue(x, x0, x1, q01, q11);
            return getValue(y, y0, y1, a, b);
        }

        /// <summary>
        /// Performs a trilinear interpolation between eight values.
        /// </summary>
        /// <param name="x">The x-coordinate of the value to interpolate.</param>
        /// <param name="y">The y-coordinate of the value to interpolate.</param>
        /// <param name="z">The z-coordinate of the value to interpolate.</param>
        /// <param name="x0">The x-coordinate of the first known value.</param>
        /// <param name="x1">The x-coordinate of the second known value.</param>
        /// <param name="y0">The y-coordinate of the first known value.</param>
        /// <param name="y1">The y-coordinate of the second known value.</param>
        /// <param name="z0">The z-coordinate of the first known value.</param>
        /// <param name="z1">The z-coordinate of the second known value.</param>
        /// <param name="q000">The value at (x0, y0, z0).</param>
        /// <param name="q010">The value at (x0, y1, z0).</param>
        /// <param name="q100">The value at (x1, y0, z0).</param>
        /// <param name="q110">The value at (x1, y1, z0).</param>
        /// <param name="q001">The value at (x0, y0, z1).</param>
        /// <param name="q011">The value at (x0, y1, z1).</param>
        /// <param name="q101">The value at (x1, y0, z1).</param>
        /// <param name="q111">The value at (x1, y1, z1).</param>
        /// <returns>The interpolated value.</returns>
        public static float getValue(float x, float y, float z, float x0, float x1, float y0, float y1, float z0, float z1, float q000, float q010, float q100, float q110, float q001, float q011, float q101, float q111)

        {
            float a = getValue(x, y, x0, x1, y0, y1, q000, q010, q100, q110);
            float b = getValue(x, y, x0, x1, y0, y1, q001, q011, q101, q111);
            return getValue(z, z0, z1, a, b);
        }
    }
    /// <summary>
    /// Represents a grid of x and y values.
    /// </summary>
    public class MeshGrid
    {
        double[,] _x;
        double[,] _y;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeshGrid"/> class.
        /// </summary>
        public MeshGrid()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeshGrid"/> class.
        /// </summary>
        /// <param name="x">The x mesh grid.</param>
        /// <param name="y">The y mesh grid.</param>
        public MeshGrid(double[,] x, double[,] y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeshGrid"/> class.
        /// </summary>
        /// <param name="x">The x values.</param>
        /// <param name="y">The y values.</param>
        public MeshGrid(double[] x, double[] y)
        {
            this.X = new double[y.Length, x.Length];
            this.Y = new double[y.Length, x.Length];
            for (int i = 0; i < y.Length; i++)
            {
                for (int j = 0; j < x.Length; j++)
                {
                    this.X[i, j] = x[j];
                    this.Y[i, j] = y[i];
                }
            }
        }

        /// <summary>
        /// Gets the x values of the mesh grid.
        /// </summary>
        public double[,] X { get => _x; private set => _x = value; }
        /// <summary>
        /// Gets the y values of the mesh grid.
        /// </summary>
        public double[,] Y { get => _y; private set => _y = value; }

        /// <summary>
        /// Creates a new mesh grid from the given grid by adding sample points.
        /// </summary>
        /// <param name="grid">The original mesh grid.</param>
        /// <param name="samplePoints">The number of additional sample points to add.</param>
        /// <returns>The new mesh grid.</returns>
        public static MeshGrid CreateNewGrid(MeshGrid grid, int samplePoints)
        {
            int i;
            double[] x = new double[grid.X.GetLength(1)];
            for (i = 0; i < x.Length; i++)
            {
                x[i] = grid.X[0, i];
            }
            double[] y = new double[grid.Y.GetLength(0)];
            for (i = 0; i < y.Length; i++)
            {
                y[i] = grid.Y[i, 0];
            }
            double[] newX = AddSamplePoints(x, samplePoints);
            double[] newY = AddSamplePoints(y, samplePoints);
            return new MeshGrid(newX, newY);
        }

        /// <summary>
        /// Creates a new mesh grid with the specified minimum, maximum, and delta values for x and y.
        /// </summary>
        /// <param name="Xmin">The minimum x value.</param>
        /// <param name="Xdelta">The delta x value.</param>
        /// <param name="Xmax">The maximum x value.</param>
        /// <param name="Ymin">The minimum y value.</param>
        /// <param name="Ydelta">The delta y value.</param>
        /// <param name="Ymax">The maximum y value.</param>
        /// <returns>The new mesh grid.</returns>
        public static MeshGrid CreateNewGrid(double Xmin, double Xdelta, double Xmax, double Ymin, double Ydelta, double Ymax)
        {
            double[] x = new double[(int)(System.Math.Ceiling(System.Math.Max(Xmax - Xmin, 0) / Xdelta) + 1)];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = Xmin + (i * Xdelta);
            }
            x[x.Length - 1] = Xmax;
            double[] y = new double[(int)(System.Math.Ceiling(System.Math.Max(Ymax - Ymin, 0) / Ydelta) + 1)];
            for (int i = 0; i < y.Length; i++)
            {
                y[i] = Ymin + (i * Ydelta);
            }
            y[y.Length - 1] = Ymax;
            return new MeshGrid(x, y);

        }

        private static double[] AddSamplePoints(double[] values, int interval)
        {
            double[] newX = new double[((values.Length - 1) * (interval + 1)) + 1];
            for (int i = 0; i < values.Length - 1; i++)
            {
                double step = (values[i + 1] - values[i]) / (interval + 1);
                for (int j = 0; j <= interval; j++)
                {
                    newX[(i * (interval + 1)) + j] = values[i] + (j * step);
                }
            }
            newX[newX.Length - 1] = values[values.Length - 1];
            return newX;
        }
    }
    /// <summary>
    /// Represents the moments of a 2D array of values.
    /// </summary>
    public class Moments
    {
        double[,] mValues;

        double m00, m10, m01, m20, m11, m02;

        /// <summary>
        /// Initializes a new instance of the <see cref="Moments"/> class.
        /// </summary>
        /// <param name="values">The 2D array of values.</param>
        public Moments(double[,] values)
        {
            mValues = values;
            calculateSums();
            calculateBodyProperties();
            fillInformation();

        }

        /// <summary>
        /// Gets the centroid of the shape.
        /// </summary>
        public PointF Centroid { get; private set; }

        private void loadCentroid(PointF value)
        {
            this.Centroid = value;
        }

        /// <summary>
        /// Gets the orientation of the shape in degrees.
        /// </summary>
        public float Orientation { get; private set; }

        private void loadOrientation(float value)
        {
            this.Orientation = value;
        }

        /// <summary>
        /// Gets the length of the shape.
        /// </summary>
        /// <value>The length.</value>
        public float Length { get; private set; }

        private void loadLength(float value)
        {
            this.Length = value;
        }
        /// <summary>
        /// Gets the width of the shape.
        /// </summary>
        /// <value>The width.</value>
        public float Width { get; private set; }

        private void loadWidth(float value)
        {
            this.Width = value;
        }

        /// <summary>
        /// Gets the information dictionary.
        /// </summary>
        /// <value>The information dictionary.</value>
        public Dictionary<string, string> Information { get; private set; }

        private void loadInformation(Dictionary<string, string> value)
        {
            this.Information = value;
        }

        private void calculateSums()
        {
            // calculates moments
            int rows = mValues.GetLength(0);
            int cols = mValues.GetLength(1);

            for (int y = 0; y < rows; y++)
                for (int x = 0; x < cols; x++)
                {
                    m10 += mValues[y, x] * x;
                    m01 += mValues[y, x] * y;
                    m20 += mValues[y, x] * x * x;
                    m02 += mValues[y, x] * y * y;
                    m11 += mValues[y, x] * x * y;
                    m00 += mValues[y, x];
                }
        }

        private void calculateBodyProperties()
        {
            // calculates centroid, orientation and length and width
            double xc = mValues.GetLength(1) / 2f;
            double yc = mValues.GetLength(0) / 2f;

            if (m00 == 0)
            {
                loadCentroid(new PointF((float)xc, (float)yc));
                loadLength(0);
                loadWidth(0);
                loadOrientation(0);
                return;
            }

            xc = m10 / m00;
            yc = m01 / m00;
            loadCentroid(new PointF((float)xc, (float)yc));

            // Calculate different terms of the Orientation equation
            double upq1 = (m20 / m00 - xc * xc);
            double upq2 = 2 * ((m11 / m00) - xc * yc);
            double upq3 = (m02 / m00 - yc * yc);
            double upq4 = upq1 + upq3;
            double upq5 = upq1 - upq3;
            double upq6 = System.Math.Sqrt(upq2 * upq2 + upq5 * upq5);

            loadLength((float)System.Math.Sqrt((upq4 + upq6) * 0.5));
            loadWidth((float)System.Math.Sqrt(System.Math.Max(upq4 - upq6, 0) * 0.5));
            loadOrientation((float)(180 / System.Math.PI * System.Math.Atan2(upq2, upq5) / 2));
        }

        private void fillInformation()
        {
            this.loadInformation(new Dictionary<string, string>());
            Information.Add("Sum", m00.ToString());
            Information.Add("SumX", m10.ToString());
            Information.Add("SumY", m01.ToString());
            Information.Add("SumXY", m11.ToString());
            Information.Add("SumX2", m20.ToString());
            Information.Add("SumY2", m02.ToString());
            Information.Add("Length", this.Length.ToString());
            Information.Add("Width", this.Width.ToString());
            Information.Add("Orientation", this.Orientation.ToString());

        }
    }
    /// <summary>
    /// Represents a moving average calculator.
    /// </summary>
    public class MovingAverage
    {
        int mWindow = 10;
        double mSum;
        bool mInitialized;
        int mCounter;
        double[] mCircularBuffer = new double[10];

        /// <summary>
        /// Initializes a new instance of the <see cref="MovingAverage"/> class.
        /// </summary>
        /// <param name="window">The window.</param>
        public MovingAverage(int window)
        {
            mWindow = window;
            mCircularBuffer = new double[window];
        }

        /// <summary>
        /// Gets the average.
        /// </summary>
        public double Average
        {
            get => mSum / (mInitialized ? mWindow : mCounter);
        }

        #region "Methods"
        /// <summary>
        /// Adds a value to the circular buffer.
        /// </summary>
        /// <param name="Value">The value to add.</param>
        /// <returns>The average of the values in the circular buffer.</returns>
        public double AddValue(double Value)
        {
            if (double.IsNaN(Value))
            {
                throw new ArgumentOutOfRangeException("Value", "Parameter cannot be NaN");
            }

            mSum += Value;

            if (mInitialized)
            {
                mSum -= mCircularBuffer[mCounter];
            }
            else if (mCounter == mWindow - 1)
            {
                mInitialized = true;
            }

            mCircularBuffer[mCounter] = Value;
            mCounter = (mCounter + 1) % mWindow;

            return Average;

        }

        /// <summary>
        /// Resets the circular buffer.
        /// </summary>
        public void Clear()
        {
            mCounter = 0;
            mSum = 0;
            mInitialized = false;
        }
        #endregion
    }
    /// <summary>
    /// Represents a class that calculates a moving average of short values.
    /// </summary>
    public class MovingAverageShort
    {
        int mWindow = 10;
        int mCounter;
        long mSum;
        bool mInitialized;
        bool mSpikeControl;
        short[] mCircularBuffer = new short[10];

        /// <summary>
        /// Initializes a new instance of the <see cref="MovingAverageShort"/> class.
        /// </summary>
        /// <param name="window">The size of the sliding window.</param>
        public MovingAverageShort(int window)
        {
            mWindow = window;
            mCircularBuffer = new short[window];
        }

        /// <summary>
        /// Gets the average value of the values in the circular buffer.
        /// </summary>
        public short Average
        {
            get => (short)(mSum / (mInitialized ? mWindow : System.Math.Max(mCounter, 1)));
        }

        #region "Methods"
        /// <summary>
        /// Adds a value to the moving average and updates the circular buffer.
        /// </summary>
        /// <param name="value">The value to add.</param>
        /// <returns>The updated average of the values in the circular buffer.</returns>
        public double AddValue(short value)
        {
            if (double.IsNaN(value))
            {
                throw new ArgumentOutOfRangeException("Value", "Parameter cannot be NaN");
            }

            if (mSpikeControl)
            {
                if (
                    (System.Math.Abs(value - mCircularBuffer[(mCounter - 2 + mWindow) % mWindow]) < 200) &&
                    (System.Math.Abs(value - mCircularBuffer[(mCounter - 1 + mWindow) % mWindow]) > 5000))
                {
                    mCounter = (mCounter - 1 + mWindow) % mWindow;
                    if (!mInitialized)
                    {
                        mSum -= mCircularBuffer[mCounter];
                    }
                }
            }
            else if (mCounter > 2)
            {
                mSpikeControl = true;
            }

            if (mInitialized)
            {
                mSum -= mCircularBuffer[mCounter];
            }
            else if (mCounter == mWindow - 1)
            {
                mInitialized = true;
            }
            mSum += value;

            mCircularBuffer[mCounter] = value;
            mCounter = (mCounter + 1) % mWindow;

            return Average;
        }

        /// Clears the circular buffer.
        public void Clear()
        {
            mCounter = 0;
            mSum = 0;
            mInitialized = false;
            mSpikeControl = false;
        }
        #endregion
    }
}

namespace telmeren.Math.Numerics
{
    [Serializable]
    public class CholeskyDecomposition : System.Runtime.Serialization.ISerializable
    {
        private double[][] mL;
        private int mn;
        private bool mIsSPD;

        public CholeskyDecomposition(Matrix Arg)
        {
            int i, k;
            double sum, dot;
            int j;

            double[][] A = Arg.Array;
            mn = Arg.Rows;
            mL = new double[mn][];

            for (int index = 0; index < mn; index++)
            {
                mL[index] = new double[mn];
            }

            mIsSPD = Arg.Cols == mn;

            // Main loop.
            for (i = 0; i < mn; i++)
            {
                // Outer product.
                double[] Li = mL[i];
                sum = 0.0;
                for (j = 0; j < i; j++)
                {
                    double[] Lj = mL[j];
                    dot = 0.0;

                    for (k = 0; k < j; k++)
                    {
                        dot += Lj[k] * Li[k];
                    }
                    Li[j] = dot = (A[i][j] - dot) / mL[j][j];
                    sum += dot * dot;
                    mIsSPD &= (A[j][i] == A[i][j]);   // Check symmetric part is symmetric
                }
                sum = A[i][i] - sum;
                mIsSPD &= (sum > 0.0);   // Check SPD part is SPD
                mL[i][i] = System.Math.Sqrt(System.Math.Max(sum, 0.0));

                // Upper triangular part.
                for (j = i + 1; j < mn; j++)
                {
                    mL[i][j] = 0.0;
                }
            }
        }
        public virtual bool SPD
        {
            get => mIsSPD;
        }

        public virtual Matrix GetL()
        {
            return new Matrix(mL, mn, mn);
        }

        public virtual Matrix Solve(Matrix B)
        {
            if (B.Rows != mn)
            {
                throw new ArgumentException("Cholesky Matrix inner dimension disagreement.");
            }
            if (!mIsSPD)
            {
                throw new System.SystemException("Cholesky Matrix is not SPD.");
            }

            // Copy right hand side.
            int i, k;
            double[][] X = B.ArrayCopy;
            int nx = B.Cols;

            // Solve L*Y = B.
            int j;
            for (k = 0; k < mn; k++)
            {
                for (i = 0; i < nx; i++)
                {
                    X[k][i] /= mL[k][k];
                }

                for (j = k + 1; j < mn; j++)
                {
                    for (i = 0; i < nx; i++)
                    {
                        X[j][i] -= X[k][i] * mL[j][k];
                    }
                }
            }

            // Solve L'*X = Y.
            for (k = mn - 1; k >= 0; k--)
            {

                for (i = 0; i < nx; i++)
                {
                    X[k][i] /= mL[k][k];
                }

                for (i = 0; i < k; i++)
                {
                    for (j = 0; j < nx; j++)
                    {
                        X[i][j] -= X[k][j] * mL[k][i];
                    }
                }
            }

            return new Matrix(X, mn, nx);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {

        }
    }
}


namespace telmeren.Math.Numerics.CurveFit
{
    /// <summary>
    /// Represents a class for linear curve fitting.
    /// </summary>
    public class LinearFit
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearFit"/> class.
        /// </summary>
        public LinearFit()
        {

        }
        /// <summary>
        /// Fits a line to the given data points using linear least squares approximation.
        /// </summary>
        /// <param name="iX">The x-coordinates of the data points.</param>
        /// <param name="iY">The y-coordinates of the data points.</param>
        /// <param name="a">The slope of the fitted line.</param>
        /// <param name="b">The y-intercept of the fitted line.</param>
        public static void Fit(double[] iX, double[] iY, out double a, out double b)
        {
            Matrix A = new Matrix(iX.Length, 2);
            Matrix B = new Matrix(iY.Length, 1);

            int i, N;
            for (i = 0, N = iX.Length; i < N; i++)
            {
                A.SetElement(i, 0, iX[i]);
                A.SetElement(i, 1, 1.0);
                B.SetElement(i, 0, iY[i]);
            }
            Matrix coeffs = A.Solve(B);
            a = coeffs.GetElement(0, 0);
            b = coeffs.GetElement(1, 0);
        }
        /// <summary>
        /// Calculate the goodness of fit between the given data and fitted values.
        /// </summary>
        /// <param name="Data">The original data.</param>
        /// <param name="Fitted">The fitted values.</param>
        /// <param name="sse">The sum of squared errors.</param>
        /// <param name="rsquare">The R-squared value.</param>
        /// <param name="rmsError">The root mean square error.</param>
        public static void GoodnessOfFit(double[] Data, double[] Fitted, out double sse, out double rsquare, out double rmsError)
        {
            double meanDataValue = Statistics.getMean(Data);

            sse = 0.0; //sum of squared errors
            double SStotal = 0.0; //sum of squared differences between the data values and their mean
            double SSregr = 0.0; //sum of squared differences between the fitted values and the mean of the data

            for (int i = 0, N = Data.Length; i < N; i++)
            {
                sse = sse + System.Math.Pow(Data[i] - Fitted[i], 2);

                SStotal = SStotal + System.Math.Pow(Data[i] - meanDataValue, 2);

                SSregr = SSregr + System.Math.Pow(Fitted[i] - meanDataValue, 2);
            }
            rmsError = System.Math.Sqrt(sse / Data.Length);
            rsquare = SSregr / SStotal;
        }
    }
}
