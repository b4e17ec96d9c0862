namespace telmeren.Math
{
    /// <summary>
    /// Helpers shared by the geometry classes.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Tolerance below which a value counts as zero.
        /// </summary>
        private const double _Epsilon = 1e-10;

        /// <summary>
        /// Returns <see langword="true"/> if the value is zero but for rounding noise.
        /// </summary>
        public static bool IsZero(double value)
        {
            return System.Math.Abs(value) < _Epsilon;
        }
    }
}
