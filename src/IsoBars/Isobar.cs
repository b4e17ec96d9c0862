/*
 * Traces contour lines at integer levels through a grid of samples. For every pair of neighbouring
 * samples, CreateIsobars records one IsobarPoint per integer level crossed between them, keeping
 * crossings between rows in vgrid and crossings within a row in hgrid. CollectIsobars starts a
 * walk at each border crossing, then at each point not yet claimed, and each Isobar constructor
 * follows FindNext from point to point. The Parent of each point is the shared state: setting it
 * claims the point, so later walks skip it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace telmeren.Math.IsoBars
{
    public partial class Isobar
    {
        #region Constructors
        public Isobar(IsobarPoint first, IEnumerable<IsobarPoint>[][] vgrid, IEnumerable<IsobarPoint>[][] hgrid, bool isClosed)
        {
            s_Value(first.Value);
            s_IsClosed(isClosed);
            // ToArray runs the whole walk here, so every point on this isobar is claimed before
            // CollectIsobars looks for the next starting point.
            s_Points(GetRest(first, vgrid, hgrid).ToArray());
        }

        private IEnumerable<IsobarPoint> GetRest(IsobarPoint first, IEnumerable<IsobarPoint>[][] vgrid, IEnumerable<IsobarPoint>[][] hgrid)
        {
            IsobarPoint ip = first;
            while (ip != null)
            {
                yield return ip;
                // Claiming the point before FindNext keeps the walk from returning to it. On a
                // closed ring, the walk stops once the only matching candidate is the already
                // claimed first point.
                ip.Parent = this;
                ip = ip.FindNext(vgrid, hgrid);
            }
        }
        #endregion

        #region Properties
        public IsobarPoint[] Points
        {
            get { return _Points; }
        }
        private void s_Points(IsobarPoint[] value)
        {
            _Points = value;
        }
        public int Value
        {
            get { return _Value; }
        }
        private void s_Value(int value)
        {
            _Value = value;
        }
        public bool IsClosed
        {
            get { return _IsClosed; }
        }
        private void s_IsClosed(bool value)
        {
            _IsClosed = value;
        }
        #endregion

        #region Methods
        public static List<Isobar> CreateIsobars(double[,] data)
        {
            IEnumerable<IsobarPoint>[][] hgrid, vgrid;
            // ToList enumerates the lazy result once and builds every isobar; the grids are
            // discarded.
            return CreateIsobars(Convert.ToArray(data), out hgrid, out vgrid).ToList();
        }
        public static IEnumerable<Isobar> CreateIsobars(double[][] data, out IEnumerable<IsobarPoint>[][] hgrid, out IEnumerable<IsobarPoint>[][] vgrid)
        {
            if (data == null)
            {
                hgrid = vgrid = null;
                return null;
            }

            // hgrid has one row per sample row, with one cell per adjacent pair of samples in that
            // row. vgrid has one row per adjacent pair of rows.
            hgrid = new IEnumerable<IsobarPoint>[data.Length][];
            vgrid = new IEnumerable<IsobarPoint>[data.Length - 1][];

            for (int i = 0; i < data.Length; i++)
            {
                if (i != data.Length - 1)
                    vgrid[i] = new IEnumerable<IsobarPoint>[data[i].Length];
                hgrid[i] = new IEnumerable<IsobarPoint>[data[i].Length - 1];

                // For every j of row i, the previous row is read at j, so row i - 1 must be at
                // least as long as row i.
                for (int j = 0; j < data[i].Length; j++)
                {
                    double current = data[i][j];
                    if (i != 0)
                    {
                        // The levels crossed run from the smaller floor plus one, one level per
                        // unit of floor difference. For 1.3 and 3.7 the floors are 1 and 3, giving
                        // levels 2 and 3, while values with equal floors give an empty list. Each
                        // point sits at an interpolated row position between i - 1 and i in column
                        // j. It heads North when the value falls from row i - 1 to row i.
                        vgrid[i - 1][j] =
                            (from iso in Enumerable.Range(System.Math.Min((int)System.Math.Floor(current), (int)System.Math.Floor(data[i - 1][j])) + 1, System.Math.Abs((int)System.Math.Floor(data[i - 1][j]) - (int)System.Math.Floor(current)))
                            select new IsobarPoint()
                            {
                                Value = iso,
                                Coordinate = new Coordinate(i, j),
                                Location = new PointF((float)LinearInterpolation.getValue(iso, data[i - 1][j], current, i - 1, i), j),
                                Direction = current < data[i - 1][j] ? IsobarDirection.North : IsobarDirection.South
                            }).ToList();
                    }
                    if (j < data[i].Length - 1)
                    {
                        // Applies the same level rule along the row, between columns j and j + 1.
                        // The direction is East when the value rises toward j + 1 and West
                        // otherwise.
                        hgrid[i][j] =
                            (from iso in Enumerable.Range(System.Math.Min((int)System.Math.Floor(current), (int)System.Math.Floor(data[i][j + 1])) + 1, System.Math.Abs((int)System.Math.Floor(data[i][j + 1]) - (int)System.Math.Floor(current)))
                            select new IsobarPoint()
                            {
                                Value = iso,
                                Coordinate = new Coordinate(i, j),
                                Location = new PointF(i, (float)LinearInterpolation.getValue(iso, current, data[i][j + 1], j, j + 1)),
                                Direction = current < data[i][j + 1] ? IsobarDirection.East : IsobarDirection.West
                            }).ToList();
                    }
                }
            }
            // Returned lazily, so isobars are built and points are claimed only as the caller
            // enumerates.
            return CollectIsobars(vgrid, hgrid);
        }

        private static IEnumerable<Isobar> CollectIsobars(IEnumerable<IsobarPoint>[][] vgrid, IEnumerable<IsobarPoint>[][] hgrid)
        {
            // Open isobars first, each from where it enters through the grid's border.
            for (int i = 0; i < vgrid.Length; i++)
            {
                for (int j = 0; j < vgrid[i].Length; j++)
                {
                    if (vgrid[i][j] != null)
                        foreach (IsobarPoint ip in vgrid[i][j].Where(c => j == 0 && c.Direction == IsobarDirection.North || j == vgrid[i].Length - 1 && c.Direction == IsobarDirection.South))
                            yield return new Isobar(ip, vgrid, hgrid, false);
                }
            }
            for (int i = 0; i < hgrid.Length; i++)
            {
                for (int j = 0; j < hgrid[i].Length; j++)
                {
                    if (hgrid[i][j] != null)
                        foreach (IsobarPoint ip in hgrid[i][j].Where(c => i == 0 && c.Direction == IsobarDirection.East || i == hgrid.Length - 1 && c.Direction == IsobarDirection.West))
                            yield return new Isobar(ip, vgrid, hgrid, false);
                }
            }
            // The points left unclaimed lie on closed rings.
            foreach (IsobarPoint ip in vgrid.Concat(hgrid).SelectMany(row => row).Where(c => c != null).SelectMany(c => c))
                if (ip.Parent == null)
                    yield return new Isobar(ip, vgrid, hgrid, true);
        }
        #endregion

        private IsobarPoint[] _Points;
        private int _Value;
        private bool _IsClosed;
    }
}
