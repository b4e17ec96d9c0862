namespace telmeren.Math.Numerics
{
	/// <summary>
	/// A matrix of doubles, stored as an array of rows.
	/// </summary>
	public class Matrix
	{
		private double[][] _Array;
		private int _Rows;
		private int _Cols;

		/// <summary>
		/// Creates a matrix of zeros.
		/// </summary>
		public Matrix(int rows, int cols)
		{
			_Rows = rows;
			_Cols = cols;
			_Array = new double[rows][];
			for (int i = 0; i < rows; i++)
			{
				_Array[i] = new double[cols];
			}
		}

		/// <summary>
		/// Creates a matrix on the given rows, without copying them.
		/// </summary>
		public Matrix(double[][] array, int rows, int cols)
		{
			_Array = array;
			_Rows = rows;
			_Cols = cols;
		}

		/// <summary>
		/// Gets the rows of the matrix.
		/// </summary>
		public double[][] Array
		{
			get { return _Array; }
		}

		/// <summary>
		/// Gets a copy of the rows of the matrix.
		/// </summary>
		public double[][] ArrayCopy
		{
			get
			{
				double[][] copy = new double[_Rows][];
				for (int i = 0; i < _Rows; i++)
				{
					copy[i] = (double[])_Array[i].Clone();
				}
				return copy;
			}
		}

		/// <summary>
		/// Gets the number of rows.
		/// </summary>
		public int Rows
		{
			get { return _Rows; }
		}

		/// <summary>
		/// Gets the number of columns.
		/// </summary>
		public int Cols
		{
			get { return _Cols; }
		}

		public double GetElement(int row, int col)
		{
			return _Array[row][col];
		}

		public void SetElement(int row, int col, double value)
		{
			_Array[row][col] = value;
		}

		/// <summary>
		/// Solves A * X = B in the least-squares sense through the normal equations (A'A) X = A'B.
		/// </summary>
		/// <param name="B">right hand side with as many rows as this matrix</param>
		/// <returns>X, with as many rows as this matrix has columns</returns>
		public Matrix Solve(Matrix B)
		{
			Matrix AtA = new Matrix(_Cols, _Cols);
			Matrix AtB = new Matrix(_Cols, B.Cols);
			for (int i = 0; i < _Cols; i++)
			{
				for (int k = 0; k < _Rows; k++)
				{
					for (int j = 0; j < _Cols; j++)
					{
						AtA._Array[i][j] += _Array[k][i] * _Array[k][j];
					}
					for (int j = 0; j < B.Cols; j++)
					{
						AtB._Array[i][j] += _Array[k][i] * B._Array[k][j];
					}
				}
			}
			return new CholeskyDecomposition(AtA).Solve(AtB);
		}
	}
}
