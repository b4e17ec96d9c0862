namespace telmeren.Math.IsoBars
{
    /// <summary>
    /// The way an isobar runs across a grid edge, with the higher values on its left.
    /// </summary>
    public enum IsobarDirection
    {
        North,
        South,
        East,
        West
    }
}
