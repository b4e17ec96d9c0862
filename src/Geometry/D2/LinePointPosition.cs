namespace telmeren.Math.Geometry.D2
{
    /// <summary>
    /// Where a point projects relative to a <see cref="LineSegment"/>.
    /// </summary>
    public enum LinePointPosition
    {
        /// <summary>Before the starting point.</summary>
        Start,
        /// <summary>Between the two points.</summary>
        On,
        /// <summary>Beyond the ending point.</summary>
        End
    }
}
