using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace telmeren.Math.IsoBars
{
    public class IsobarPoint
    {
        #region Properties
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
                        if (Coordinate.Y == vgrid[0].Length - 1)
                            return null;
                        all = vgrid[Coordinate.X][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.West);
                        if (Coordinate.Y < hgrid[Coordinate.X].Length)
                        {
                            if (Coordinate.X < hgrid.Length)
                                all = all.Concat(hgrid[Coordinate.X + 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.North));
                            all = all.Concat(hgrid[Coordinate.X][Coordinate.Y].Where(c => c.Direction == IsobarDirection.South));
                        }
                    }
                    break;
                case IsobarDirection.West:
                    {
                        if (Coordinate.Y == 0)
                            return null;
                        all = vgrid[Coordinate.X][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.East);
                        if (Coordinate.X < hgrid.Length)
                            all = all.Concat(hgrid[Coordinate.X + 1][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.North));
                        all = all.Concat(hgrid[Coordinate.X][Coordinate.Y - 1].Where(c => c.Direction == IsobarDirection.South));
                    }
                    break;
                case IsobarDirection.North:
                    {
                        if (Coordinate.X == 0)
                            return null;
                        all = hgrid[Coordinate.X - 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.East);
                        if (Coordinate.X > 0)
                        {
                            all = all.Concat(vgrid[Coordinate.X - 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.South));
                            if (Coordinate.Y < vgrid[Coordinate.X - 1].Length + 1)
                                all = all.Concat(vgrid[Coordinate.X - 1][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.North));
                        }
                    }
                    break;
                case IsobarDirection.South:
                    {
                        if (Coordinate.X == hgrid.Length - 1)
                            return null;
                        all = hgrid[Coordinate.X + 1][Coordinate.Y].Where(c => c.Direction == IsobarDirection.West);
                        if (Coordinate.X < vgrid.Length)
                        {
                            all = all.Concat(vgrid[Coordinate.X][Coordinate.Y + 1].Where(c => c.Direction == IsobarDirection.East)).Concat(
                            vgrid[Coordinate.X][Coordinate.Y].Where(c => c.Direction == IsobarDirection.North));
                        }
                    }
                    break;
            }
            if (all == null)
                return null;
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
