using System;

namespace telmeren.Math.Numerics
{
	/// <summary>
	/// Linear regression calculates a+bx
	/// </summary>
	public class LinearRegression
	{
		long _N;
		double _sumX;
		double _sumY;
		double _sumXX;
		double _sumYY;
		double _sumXY;
		public double a;
		public double b;
		public double coefD;
		public double coefC;
		public double stdError;

		/// <summary>
		/// Linear regression calculates an estimate of the value a0+a1*x
		/// </summary>
		/// <param name="x">input data as n-dim array</param>
		/// <param name="y">n-dim array</param>
		/// <param name="size">how many values to regress</param>
		public LinearRegression(double[] x, double[] y, int size)
		{
			a = b = this._sumX = this._sumY = this._sumXX = this._sumYY = this._sumXY = 0;
			this._N = 0;
			if (size > 0)
			{
				_N = 0;
				for (long i = 0; i < size; i++)
				{
					this.AddXY(x[i], y[i]);
				}
			}
		}

		/// <summary>
		/// Estimates the y value for a given x value
		/// </summary>
		/// <param name="x">x value</param>
		/// <returns>a + b * x</returns>
		public double EstimateY(double x)
		{
			return a + b * x;
		}

		/// <summary>
		/// Regression on pairs, calculates matrix values
		/// </summary>
		public void AddXY(double x, double y)
		{
			_N++;
			this._sumX += x;
			this._sumY += y;
			this._sumXX += x * x;
			this._sumYY += y * y;
			this._sumXY += x * y;
			Calc();
		}

		/// <summary>
		/// calculate linear regression
		/// </summary>
		void Calc()
		{
			if (_N >= 2)
			{
				if (System.Math.Abs(_N * this._sumXX - this._sumX * this._sumX) >
					System.Single.Epsilon)
				{
					this.b = (_N * this._sumXY - this._sumY * this._sumX) /
							 (_N * this._sumXX - this._sumX * this._sumX);
					this.a = (this._sumY - (this.b * this._sumX)) / _N;

					// calc residuals
					double explainedSum = this.b * (this._sumXY - this._sumX * this._sumY / _N),
							sumSqrY = this._sumYY - this._sumY * this._sumY / _N,
							sumResidSqrD = sumSqrY - explainedSum;
					this.coefD = explainedSum / sumSqrY;
					this.coefC = System.Math.Sign(this.b) * System.Math.Sqrt(coefD);
					if (_N > 2)
					{
						this.stdError = System.Math.Sqrt(sumResidSqrD / (_N - 2));
					}
					else
					{
						this.stdError = 0;
					}
				}
				else
				{
					this.a = this.b = this.coefD = this.coefC = this.stdError = 0;
				}
			}
		}
	}
}
