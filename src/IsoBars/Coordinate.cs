/*
 * Holds a grid position as two integers, with X for the row index and Y for the column index as
 * Isobar fills them. Both can be read but not set from outside.
 */
namespace telmeren.Math.IsoBars
{
    public struct Coordinate
    {
        public Coordinate(int x, int y)
            : this()
        {
            _Y = y;
            _X = x;
        }

        public readonly int Y
        {
            get { return _Y; }
        }
        private void s_Y(int value)
        {
            _Y = value;
        }
        public readonly int X
        {
            get { return _X; }
        }
        private void s_X(int value)
        {
            _X = value;
        }

        private int _Y;
        private int _X;
    }
}
