using System;
using System.Collections.Generic;

namespace telmeren.Math.Numerics.Interpolation
{
	/// <summary>
	/// Defines a sample point
	/// </summary>
	public struct Sample
	{
		//the x coordinate of the sample point
		public double x;
		//the y coordinate of the sample point
		public double y;

		/// <summary>
		/// Constructor to create a new sample point
		/// </summary>
		/// <param name="xt">The x coordinate of the sample point</param>
		/// <param name="yt">The y coordinate of the sample point</param>
		public Sample(double xt, double yt)
		{
			x = xt;
			y = yt;
		}

		/// <summary>
		/// Compare two sample points
		/// </summary>
		/// <param name="A">The first sample point</param>
		/// <param name="B">The second sample point</param>
		/// <returns>-1, 0 or 1 depending on whether A is less than, equal or greater than B</returns>
		public static int Compare(Sample A, Sample B)
		{
			return A.x.CompareTo(B.x);
		}

		/// <summary>
		/// Compares sample points by their x coordinate
		/// </summary>
		internal sealed class SampleComparer : IComparer<Sample>
		{
			public int Compare(Sample a, Sample b)
			{
				return a.x.CompareTo(b.x);
			}
		}
	}

	/// <summary>
	/// Defines a collection of samples
	/// </summary>
	public class Samples
	{
		//this is the collection of sample points
		private List<Sample> _samples = new List<Sample>();

		//this keeps track of the sorted status of the sample collection
		//unsorted samples result in wrong interpolations!!!
		private bool bSorted = true;

		/// <summary>
		/// Constructor to create a new instance of the Interpolate.Samples collection, based on two arrays of data
		/// </summary>
		/// <param name="x">An array of x data points</param>
		/// <param name="y">An array of y data points</param>
		public Samples(double[] x, double[] y)
		{
			for (int i = 0; i < x.Length; i++)
			{
				_samples.Add(new Sample(x[i], y[i]));
			}

			Sort();
		}

		/// <summary>
		/// Constructor to create a new instance of the Interpolate.Samples collection, based on an array of PointF
		/// </summary>
		/// <param name="points">An array of PointF</param>
		public Samples(System.Drawing.PointF[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				_samples.Add(new Sample(points[i].X, points[i].Y));
			}

			Sort();
		}

		/// <summary>
		/// Returns the number of sample points in the collection
		/// </summary>
		public int Count
		{
			get
			{
				return _samples.Count;
			}
		}

		/// <summary>
		/// Locates a certain position in the collection by returning the array index of a point with a lower x value
		/// </summary>
		/// <param name="x">The x value to locate in the collection</param>
		/// <returns>The index of the sample point whose x value is less than the one passed in</returns>
		public int Locate(double x)
		{
			for (int i = _samples.Count - 1; i >= 0; i--)
			{
				if (_samples[i].x < x)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Indexer for the Samples collection. Returns the sample point located at a certain index
		/// </summary>
		public Sample this[int i]
		{
			get
			{
				return _samples[i];
			}
		}

		/// <summary>
		/// Sorts the collection
		/// </summary>
		public void Sort()
		{
			if (bSorted)
			{
				_samples.Sort(new Sample.SampleComparer());
			}

			bSorted = false;
		}
	}
}
