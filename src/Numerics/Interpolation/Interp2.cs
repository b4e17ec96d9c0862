using System;
using telmeren.Math.Exceptions;
using System.Drawing;

namespace telmeren.Math.Numerics.Interpolation
{
	/// <summary>
	/// This class represents 2D-interpolation.
	/// </summary>
	public class Interp2
	{
		/// <summary>
		/// Define matrix with x-values.
		/// </summary>
		double[,] _x;
		/// <summary>
		/// Define matrix with y-values.
		/// </summary>
		double[,] _y;
		/// <summary>
		/// Define matrix with xi-values.
		/// </summary>
		double[,] _xi;
		/// <summary>
		/// Define matrix with yi-values.
		/// </summary>
		double[,] _yi;
		/// <summary>
		/// Define step from x[0,0] to x[0,1].
		/// </summary>
		double _hx;
		/// <summary>
		/// Define step from y[0,0] to y[1,0].
		/// </summary>
		double _hy;
		/// <summary>
		/// Define origin of x.
		/// </summary>
		double _xo;
		/// <summary>
		/// Define origin of y.
		/// </summary>
		double _yo;
		/// <summary>
		/// Define lower limit for xi.
		/// </summary>
		double _xMin;
		/// <summary>
		/// Define upper limit for xi.
		/// </summary>
		double _xMax;
		/// <summary>
		/// Define lower limit for yi.
		/// </summary>
		double _yMin;
		/// <summary>
		/// Define upper limit for yi.
		/// </summary>
		double _yMax;
		/// <summary>
		/// Indication to limit interpolation points to the range of the sample data. If false an exception will be thrown.
		/// </summary>
		public bool LimitToSampleData;

		/// <summary>
		/// Constructor for 2D interpolation class.
		/// </summary>
		/// <param name="x">Values for x-axis of sample data.</param>
		/// <param name="y">Values for y-axis of sample data.</param>
		/// <param name="xi">Values for x-axis of interpolation points.</param>
		/// <param name="yi">Values for y-axis of interpolation points.</param>
		public Interp2(double[] x, double[] y, double[] xi, double[] yi)
		{
			// create gridded data to samples
			MeshGrid samples = new MeshGrid(x, y);
			// create gridded data to interpolation points
			MeshGrid points = new MeshGrid(xi, yi);
			// handoff gridded data to constructor
			X = samples.X;
			Y = samples.Y;
			Xi = points.X;
			Yi = points.Y;
			OptimizeVariables();
		}

		/// <summary>
		/// Constructor for 2D interpolation class.
		/// </summary>
		/// <param name="samples">x- and y-values of sample data.</param>
		/// <param name="points">x-and y-values of interpolation points.</param>
		public Interp2(MeshGrid samples, MeshGrid points)
		{
			X = samples.X;
			Y = samples.Y;
			Xi = points.X;
			Yi = points.Y;
			OptimizeVariables();
		}

		/// <summary>
		/// Constructor for 2D interpolation class.
		/// </summary>
		/// <param name="x">Matrix with x-values for sample data.</param>
		/// <param name="y">Matrix with y-values for sample data.</param>
		/// <param name="xi">Matrix with x-values for interpolation data.</param>
		/// <param name="yi">Matrix with y-values for interpolation data.</param>
		public Interp2(double[,] x, double[,] y, double[,] xi, double[,] yi)
		{
			if (x.Length != y.Length)
				throw new RankException();
			if (xi.Length != yi.Length)
				throw new RankException();
			_x = x;
			_y = y;
			_xi = xi;
			_yi = yi;
			OptimizeVariables();
		}

		/// <summary>
		/// Constructor for 2D interpolation class. Create gridded data to sample and interpolation points.
		/// </summary>
		/// <param name="Size">Width and height of the intended image.</param>
		/// <param name="numberOfSamples">Number of samples horizontally and vertically to be interpolated.
		/// Create equal length in horizontal and vertical. Length scales according to Size.</param>
		public Interp2(Size Size, int numberOfSamples)
		{
			int i, j;

			// create start- and end-points of Size
			double[] xOrg = new double[Size.Width];
			for (i = 0; i < xOrg.Length; i++)
			{
				xOrg[i] = i;
			}
			double[] yOrg = new double[Size.Height];
			for (j = 0; j < yOrg.Length; j++)
			{
				yOrg[j] = j;
			}

			// create gridded data to samples
			MeshGrid samples = new MeshGrid(xOrg, yOrg);
			// handoff gridded data to constructor
			X = samples.X;
			Y = samples.Y;

			// create interpolation points
			MeshGrid points = MeshGrid.CreateNewGrid(samples, numberOfSamples);
			// handoff gridded data to constructor
			Xi = points.X;
			Yi = points.Y;
			OptimizeVariables();
		}

		/// <summary>
		/// Returns the x values.
		/// </summary>
		public double[,] X
		{
			get { return _x; }
			private set { _x = value; }
		}

		/// <summary>
		/// Returns the y values.
		/// </summary>
		public double[,] Y
		{
			get { return this._y; }
			private set { _y = value; }
		}

		/// <summary>
		/// Returns the x interpolation values.
		/// </summary>
		public double[,] Xi
		{
			get { return _xi; }
			private set { _xi = value; }
		}

		/// <summary>
		/// Returns the y interpolation values.
		/// </summary>
		public double[,] Yi
		{
			get { return _yi; }
			private set { _yi = value; }
		}

		/// <summary>
		/// Returns minimum value for x in sample set.
		/// </summary>
		public double XMin
		{
			get { return _xMin; }
			private set { _xMin = value; }
		}

		/// <summary>
		/// Returns maximum value for x in sample set.
		/// </summary>
		public double XMax
		{
			get { return _xMax; }
			private set { _xMax = value; }
		}

		/// <summary>
		/// Returns minimum value for y in sample set.
		/// </summary>
		public double YMin
		{
			get { return _yMin; }
			private set { _yMin = value; }
		}

		/// <summary>
		/// Returns maximum value for y in sample set.
		/// </summary>
		public double YMax
		{
			get { return _yMax; }
			private set { _yMax = value; }
		}

		/// <summary>
		/// Helper function for internal optimization.
		/// </summary>
		void OptimizeVariables()
		{
			XMin = System.Math.Min(X[0, 0], X[X.GetLength(0) - 1, X.GetLength(1) - 1]);
			XMax = System.Math.Max(X[0, 0], X[X.GetLength(0) - 1, X.GetLength(1) - 1]);
			YMin = System.Math.Min(Y[0, 0], Y[Y.GetLength(0) - 1, Y.GetLength(1) - 1]);
			YMax = System.Math.Max(Y[0, 0], Y[Y.GetLength(0) - 1, Y.GetLength(1) - 1]);
			_xo = X[0, 0];
			_yo = Y[0, 0];
			_hx = X[0, 1] - X[0, 0];
			_hy = Y[1, 0] - Y[0, 0];

			// Check for interpolation range
			if (Xi[0, 0] < XMin)
				throw new OutOfRangeException();
			if (Xi[0, 0] > XMax)
				throw new OutOfRangeException();
			if (Xi[0, Xi.GetLength(1) - 1] < XMin)
				throw new OutOfRangeException();
			if (Xi[0, Xi.GetLength(1) - 1] > XMax)
				throw new OutOfRangeException();

			if (Yi[0, 0] < YMin)
				throw new OutOfRangeException();
			if (Yi[0, 0] > YMax)
				throw new OutOfRangeException();
			if (Yi[Yi.GetLength(0) - 1, 0] < YMin)
				throw new OutOfRangeException();
			if (Yi[Yi.GetLength(0) - 1, 0] > YMax)
				throw new OutOfRangeException();
		}

		/// <summary>
		/// Returns interpolated value for xi and yi in Z.
		/// </summary>
		/// <param name="Z">sampled data. Same length and height as matrix x and y</param>
		/// <param name="xi">x-value to query.</param>
		/// <param name="yi">y-value to query.</param>
		/// <returns>The interpolated value.</returns>
		public double getValue(double[,] Z, double xi, double yi)
		{
			int xj = 0;
			int yj = 0;

			// Check for interpolation range
			if (xi < XMin)
			{
				if (LimitToSampleData)
				{
					xi = XMin;
				}
				else
				{
					throw new OutOfRangeException();
				}
			}

			if (xi > XMax)
			{
				if (LimitToSampleData)
				{
					xi = XMax;
				}
				else
				{
					throw new OutOfRangeException();
				}
			}

			if (yi < YMin)
			{
				if (LimitToSampleData)
				{
					yi = YMin;
				}
				else
				{
					throw new OutOfRangeException();
				}
			}

			if (yi > YMax)
			{
				if (LimitToSampleData)
				{
					yi = YMax;
				}
				else
				{
					throw new OutOfRangeException();
				}
			}

			// normalized deviation from x origin
			xj = (int)((xi-_xo) / _hx);

			// normalized deviation from y origin
			yj = (int)((yi-_yo) / _hy);

			// is xi an integer repetition of _hx
			if ((xi-_xo) % _hx == 0)
			{
				// is yi an integer repetition of _hy
				if ((yi-_yo) % _hy == 0)
				{
					return Z[yj, xj];
				}
				if (yj >= Y.GetLength(0) - 1) // fit inside range
					yj = Y.GetLength(0) - 2;
				return LinearInterpolation.getValue(yi, 
					Y[yj, xj], Y[yj + 1, xj],
					Z[yj, xj], Z[yj + 1, xj]);
			}

			// is yi an integer repetition of _hy
			if ((yi-_yo) % _hy == 0)
			{
				if (xj >= X.GetLength(1) - 1) // fit inside range
					xj = X.GetLength(1) - 2;
				return LinearInterpolation.getValue(xi,
					X[yj, xj], X[yj, xj + 1],
					Z[yj, xj], Z[yj, xj + 1]);
			}

			if (xj >= X.GetLength(1) - 1) // fit inside range
				xj = X.GetLength(1) - 2;
			if (yj >= Y.GetLength(0) - 1) // fit inside range
				yj = Y.GetLength(0) - 2;

			return LinearInterpolation.getValue(xi, yi,
				X[yj, xj], X[yj, xj + 1],
				Y[yj, xj], Y[yj + 1, xj],
				Z[yj, xj], Z[yj + 1, xj],
				Z[yj, xj + 1], Z[yj + 1, xj + 1]);
		}

		/// <summary>
		/// Bilinear interpolation of scaled/padded matrix
		/// </summary>
		/// <param name="Z">original sampled matrix</param>
		/// <returns>The interpolated matrix.</returns>
		public double[,] getValues(double[,] Z)
		{
			int i, j;
			int m = this.Xi.GetLength(0);
			int n = this.Xi.GetLength(1);
			double[,] Zi = new double[m, n];

			for (i = 0; i < m; i++)
			{
				for (j = 0; j < n; j++)
				{
					Zi[i, j] = this.getValue(Z, this.Xi[i, j], this.Yi[i, j]);
				}
			}
			return Zi;
		}
	}
}
