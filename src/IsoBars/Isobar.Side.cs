/*
 * Finds where contour lines start in a grid of crossing-point lists and walks each line from its
 * start. Side yields an Isobar for each injection point in the first and last cell of every matrix
 * column and in the first and last entries of the transposed copy, then for each non-boundary
 * point of the interior cells. GetPoints follows FindNext from a start, claiming every point it
 * reaches by setting its Parent. Both are lazy iterators, so no Parent is set until the results
 * are enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace telmeren.Math.IsoBars
{
    public partial class Isobar
    {
        private IEnumerable<IsobarPoint> GetPoints(IsobarPoint start, double tolerance, bool clockwise)
        {
            start.Parent = this;
            yield return start;
            var p = start;
            IsobarPoint next;
            // Stops when FindNext returns null or returns the start itself; without the reference
            // check a closed chain would cycle forever and yield the start again.
            while ((next = p.FindNext(tolerance, clockwise)) != null && !ReferenceEquals(next, start))
            {
                next.Parent = this;
                yield return next;
                p = next;
            }
        }

        public static IEnumerable<Isobar> Side(IEnumerable<IsobarPoint>[][] matrix, IEnumerable<IsobarPoint>[][] transposed)
        {
            foreach (var column in matrix)
            {
                foreach (var point in column[0].Where(p => p.Injection))
                {
                    yield return new Isobar(point, matrix, transposed, false);
                }
                foreach (var point in column.Last().Where(p => p.Injection))
                {
                    yield return new Isobar(point, matrix, transposed, false);
                }
            }
            foreach (var point in transposed[0].SelectMany(f => f.Where(p => p.Injection)))
            {
                yield return new Isobar(point, matrix, transposed, false);
            }
            foreach (var point in transposed.Last().SelectMany(f => f.Where(p => p.Injection)))
            {
                yield return new Isobar(point, matrix, transposed, false);
            }
            // Skips the outermost row and column, so a grid under three cells wide yields no
            // interior starts.
            for (var y = 1; y < matrix.Length - 1; y++) // i over columns
            {
                for (var x = 1; x < matrix[y].Length - 1; x++) // j over rows
                {
                    foreach (var point in matrix[y][x].Where(p => !p.BoundaryPoint))
                    {
                        yield return new Isobar(point, matrix, transposed, true);
                    }
                }
            }
        }
    }
}
