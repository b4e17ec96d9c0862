namespace telmeren.Math.Numerics
{
	/// <summary>
	/// A vector of double values.
	/// </summary>
	public class Vector
	{
		private double[] _Values;

		/// <summary>
		/// Creates a vector that holds the given values.
		/// </summary>
		/// <param name="values">the values of the vector</param>
		public Vector(double[] values)
		{
			_Values = values;
		}

		/// <summary>
		/// Returns the values of the vector.
		/// </summary>
		public double[] ToArray()
		{
			return _Values;
		}
	}
}
