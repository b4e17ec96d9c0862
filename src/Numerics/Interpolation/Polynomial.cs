using System;

namespace telmeren.Math.Numerics.Interpolation
{
	/// <summary>
	/// Defines a polynomial.
	/// </summary>
	public class Polynomial
	{
		/// <summary>
		/// Define a collection of Double objects 
		/// </summary>
		protected double[] mCoefficients;

		/// <summary>
		/// Initializes a new instance of the <see cref="Polynomial">Polynomial</see> class.
		/// </summary>
		/// <param name="coefficients">Coefficient list as an array of System.Double[]</param>
		public Polynomial(double[] coefficients)
		{
			// Create a local copy of coefficients 
			mCoefficients = new double[coefficients.Length];

			for (int i = 0; i < coefficients.Length; i++)
			{
				mCoefficients[i] = coefficients[i];
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Polynomial">Polynomial</see> class.
		/// </summary>
		/// <param name="coefficients">Coefficient list as a System.String. Format: 1;2; - the delimiter is ';'</param>
		public Polynomial(string coefficients)
		{
			// Allocate local memory
			string[] _buf = coefficients.TrimEnd(';').Split(';');

			// Create a local copy of coefficients 
			mCoefficients = new double[_buf.Length];

			for (int i = 0; i < _buf.Length; i++)
			{
				mCoefficients[i] = double.Parse(_buf[i]);
			}
		}

		/// <summary>
		/// Evaluates the polynomial <see cref="Polynomial">Polynomial</see> for a provided value.
		/// </summary>
		/// <param name="value">A value vor which to evaluate the Polynomial as a System.Double</param>
		/// <returns>The y-value of the <see cref="Polynomial">Polynomial</see> as a System.Double</returns>
		public double Evaluate(double value)
		{
			// Initialize the member function f'(x) = mCoeff[0]
			// Example of a polynomial having 4 coefficients:
			// f(x) = ax^3 + bx^2 + cx + d
			double f = mCoefficients[0];

			// The power of value that belongs to the next coefficient
			double power = value;

			for (int i = 1; i < mCoefficients.Length; i++)
			{
				f = f + mCoefficients[i] * power;
				power = power * value;
			}

			return f;
		}

		/// <summary>
		/// Returns a <see cref="System.String">String</see> representing the Polynomial
		/// </summary>
		/// <returns>System.String containing the instances <see cref="Polynomial">Polynomial</see></returns>
		public override String ToString()
		{
			System.Text.StringBuilder _Builder = new System.Text.StringBuilder();

			int last = mCoefficients.Length - 1;
			while (last >= 0 && mCoefficients[last] == 0)
			{
				last--;
			}

			for (int i = 0; i <= last; i++)
			{
				_Builder.Append(mCoefficients[i].ToString() + ";");
			}

			return _Builder.ToString().Trim(';');
		}
	}
}
