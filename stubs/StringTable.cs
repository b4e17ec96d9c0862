/*
 * Stand-in for the library's hidden string table. The code keeps its own strings encoded and reads
 * them through StringTable.Get(id); this stand-in decodes nothing and returns a placeholder made
 * from the id, never empty, so that ToString and exception messages still run.
 */
namespace telmeren.Math
{
    public static class StringTable
    {
        /// <summary>
        /// Returns a placeholder for the string with the given id.
        /// </summary>
        public static string Get(int id)
        {
            return "{" + id + "}";
        }
    }
}
