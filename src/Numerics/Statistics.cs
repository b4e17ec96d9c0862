namespace telmeren.Math.Numerics
{
	/// <summary>
	/// Statistical helpers.
	/// </summary>
	public static class Statistics
	{
		/// <summary>
		/// Returns the mean of the values.
		/// </summary>
		public static double getMean(double[] values)
		{
			double sum = 0;
			for (int i = 0; i < values.Length; i++)
			{
				sum += values[i];
			}
			return sum / values.Length;
		}
	}
}
