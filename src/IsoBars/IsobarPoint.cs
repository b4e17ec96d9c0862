/*
 * Holds one level crossing on a grid edge and finds its successor along the contour. FindNext
 * looks at the other three edges of the cell ahead of the point in its Direction, accepting only
 * crossings whose direction continues through that cell. It returns the first unclaimed one with
 * the same Value. It returns null at the grid border or when no such point is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace telmeren.Math.IsoBars
{
    public class IsobarPoint
    {
        #region Properties
        /// <summary>
        /// Null until an Isobar claims the point. FindNext and the closed-ring pass in Isobar both
        /// treat null as free.
        /// </summary>
        public Isobar Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }
        public PointF Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public Coordinate Coordinate
        {
            get { return _Coordinate; }
            set { _Coordinate = value; }
        }
        public IsobarDirection Direction
        {
            get { return _Direction; }
            set { _Direction = value; }
        }
        #endregion

        #region Methods
        public IsobarPoint FindNext(IEnumerable<IsobarPoint>[][] vgrid, IEnumerable<IsobarPoint>[][] hgrid)
        {
            IEnumerable<IsobarPoint> all = null;
            switch (Direction)
            {
                case IsobarDirection.East:
                    {
                        // An hgrid point at (i, j) lies on row i between columns j and j + 1.
                        // Moving East enters the cell between rows i and i + 1, so past the last
                        // row there is none.
                        if (Coordinate.X == hgrid.Length - 1)
                            return null;
                        // The concatenation order sets priority when several candidates qualify:
                        // the opposite edge comes first, then the two side edges.
                        all = hgrid[Coordinate.X + 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.East);
                        all = all.Concat(vgrid[Coordinate.X][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.North));
                        all = all.Concat(vgrid[Coordinate.X][Coordinate.Y].Where(c => c.Direction == IsobarDirection.South));
                    }
                    break;
                case IsobarDirection.West:
                    {
                        if (Coordinate.X == 0)
                            return null;
                        all = hgrid[Coordinate.X - 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.West);
                        all = all.Concat(vgrid[Coordinate.X - 1][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.North));
                        all = all.Concat(vgrid[Coordinate.X - 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.South));
                    }
                    break;
                case IsobarDirection.North:
                    {
                        // A vgrid point at (i, j) lies between rows i - 1 and i in column j.
                        // Moving North enters the cell toward column j + 1, so the last column
                        // ends the walk.
                        if (Coordinate.Y == vgrid[0].Length - 1)
                            return null;
                        all = vgrid[Coordinate.X - 1][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.North);
                        all = all.Concat(hgrid[Coordinate.X][Coordinate.Y].Where(c => c.Direction == IsobarDirection.East));
                        all = all.Concat(hgrid[Coordinate.X - 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.West));
                    }
                    break;
                case IsobarDirection.South:
                    {
                        if (Coordinate.Y == 0)
                            return null;
                        // Moving South enters the cell toward column j - 1 and checks its far
                        // column edge and both row edges.
                        all = vgrid[Coordinate.X - 1][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.South);
                        all = all.Concat(hgrid[Coordinate.X][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.East));
                        all = all.Concat(hgrid[Coordinate.X - 1][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.West));
                    }
                    break;
            }
            // Reached only when Direction matched none of the four cases.
            if (all == null)
                return null;
            // The level must match exactly. Claimed points are skipped, including the one the walk
            // started from.
            return all.Where(a => a.Parent == null && a.Value == Value).FirstOrDefault();
        }
        #endregion

        #region Constructors
        public IsobarPoint()
        {
        }
        #endregion

        #region Fields
        private Isobar _Parent;
        private PointF _Location;
        private int _Value;
        private Coordinate _Coordinate;
        private IsobarDirection _Direction;
        #endregion
    }
}
