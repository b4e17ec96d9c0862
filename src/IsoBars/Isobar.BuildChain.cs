using System.Collections.Generic;
using telmeren.Math.Numerics;
using System;
using System.Linq;
namespace telmeren.Math.IsoBars {
    /// <summary>
    /// Scientific chart isobar
    /// </summary>
    public partial class Isobar {
        #region statics

        #region sequence building
        /// <summary>
        /// Builds somewhat ordered sets of isobars from given grids
        /// </summary>
        /// <param name="rows">The grid whose border and inner cells are processed</param>
        /// <param name="columns">The grid whose first and last rows are processed</param>
        /// <returns>Isobars found in the grids</returns>
        public static IEnumerable<Isobar> BuildChain(IEnumerable<IsobarPoint>[][] rows, IEnumerable<IsobarPoint>[][] columns)
        {
            for (int i = 0; i < rows.Length; ++i)
            {
                foreach (var item in rows[i][0].Where(p => p.IsosPer == 0))
                    yield return new Isobar(item, rows, columns, false);
                foreach (var item in rows[i].Last().Where(p => p.IsosPer == 1))
                    yield return new Isobar(item, rows, columns, false);
            }
            foreach (var item in columns[0].SelectMany(p => p.Where(q => q.IsosPer == 0)))
                yield return new Isobar(item, rows, columns, false);
            foreach (var item in columns.Last().SelectMany(p => p.Where(q => q.IsosPer == 1)))
                yield return new Isobar(item, rows, columns, false);
            for (int i = 1; i < rows.Length - 1; ++i)
                for (int j = 1; j < rows[i].Length - 1; ++j)
                    foreach (var item in rows[i][j].Where(p => p.IsosPer == 2))
                        yield return new Isobar(item, rows, columns, true);
        }
        #endregion
        #endregion

        /// <summary>
        /// Walks the connected points beginning at <paramref name="start"/> and assigns them to this isobar.
        /// </summary>
        /// <param name="start">The first point of this isobar.</param>
        /// <param name="predicate">Condition a next point has to meet.</param>
        /// <param name="rad">Must be same value for each call!!!</param>
        /// <returns>The points of this isobar, starting with <paramref name="start"/>.</returns>
        public IEnumerable<IsobarPoint> Trace(IsobarPoint start, Func<IsobarPoint, bool> predicate, double rad)
        {
            start.Parent = this;
            yield return start;
            IsobarPoint current = start;
            IsobarPoint next;
            while ((next = current.FindNext(predicate, rad)) != null && !ReferenceEquals(next, start))
            {
                next.Parent = this;
                yield return next;
                current = next;
            }
        }
    }
}
