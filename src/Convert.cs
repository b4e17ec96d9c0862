/*
 * Converts double arrays to float arrays of the same shape, and converts between jagged double[][]
 * and rectangular double[,] forms. Every method allocates a new array and copies element by
 * element, so the result shares no storage with its input. Inside the telmeren.Math namespace the
 * name Convert resolves to this class, not to System.Convert.
 */
using System;

namespace telmeren.Math
{
    public class Convert
    {
        public Convert()
        {
        }

        /// <summary>
        /// Converts double to float
        /// </summary>
        /// <param name="input">Input property</param>
        /// <returns>Converted property to float</returns>
        public static float[] ToFloat(double[] input)
        {
            // A null input returns null instead of throwing. Each cast rounds to the nearest
            // float, and magnitudes beyond the float range become infinity.
            if (input == null) return null;

            var result = new float[input.Length];
            for (var i = 0; i < input.Length; i++)
                result[i] = (float)input[i];

            return result;
        }

        /// <summary>
        /// Converts double to float
        /// </summary>
        /// <param name="input">Input property</param>
        /// <returns>Converted property to float</returns>
        public static float[,] ToFloat(double[,] input)
        {
            if (input == null) return null;

            var result = new float[input.GetLength(0), input.GetLength(1)];
            for (var i = 0; i < input.GetLength(0); i++)
                for (var j = 0; j < input.GetLength(1); j++)
                    result[i, j] = (float)input[i, j];

            return result;
        }

        /// <summary>
        /// Converts array (double[][]) into a matrix (double[,]).
        /// </summary>
        /// <param name="array">Array of double[][] to convert</param>
        /// <returns>Returns the converted double[,] array.</returns>
        public static double[,] ToArray(double[][] array)
        {
            // The second dimension comes from the first inner array, so {1,2,3},{4,5,6} becomes a
            // 2 by 3 matrix. A shorter later row throws IndexOutOfRangeException, and extra
            // elements in a longer row are dropped. An empty outer array throws on array[0].
            var rows = array.GetLength(0);
            var cols = array[0].GetLength(0);
            var matrix = new double[rows, cols];

            for (var i = 0; i < rows; i++)
                for (var j = 0; j < cols; j++)
                    matrix[i, j] = array[i][j];

            return matrix;
        }

        /// <summary>
        /// Converts matrix into array.
        /// </summary>
        /// <param name="array">Matrix to convert</param>
        /// <returns>Returns the converted array</returns>
        public static double[][] ToArray(double[,] array)
        {
            var rows = array.GetLength(0);
            var cols = array.GetLength(1);
            var matrix = new double[rows][];

            for (var i = 0; i < rows; i++)
            {
                // Each row gets its own new inner array, so editing one row of the result never
                // changes another.
                matrix[i] = new double[cols];
                for (var j = 0; j < cols; j++)
                    matrix[i][j] = array[i, j];
            }

            return matrix;
        }
    }
}
