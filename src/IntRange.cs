/*
 * Describes an inclusive integer interval [Min, Max] with containment and overlap tests.
 */
using System;

namespace telmeren.Math
{
    public class IntRange
    {
        public IntRange(int min, int max)
        {
            _Min = min;
            _Max = max;
        }

        public int Min
        {
            get { return _Min; }
            set { _Min = value; }
        }
        public int Max
        {
            get { return _Max; }
            set { _Max = value; }
        }

        /// <summary>
        /// Max minus Min, so [2, 5] has Length 3 even though it contains four integers.
        /// </summary>
        public int Length
        {
            get
            {
                return _Max - _Min;
            }
        }

        /// <summary>
        /// Both ends count as inside. If Min exceeds Max, no value is inside.
        /// </summary>
        public bool IsInside(int x)
        {
            return x >= _Min && x <= _Max;
        }
        public bool IsInside(IntRange range)
        {
            return IsInside(range._Min) && IsInside(range._Max);
        }
        /// <summary>
        /// True when either end of range lies in this range, or when this range lies wholly in
        /// range. For example, [0, 10] and [3, 4] overlap because 3 is inside [0, 10].
        /// </summary>
        public bool IsOverlapping(IntRange range)
        {
            return IsInside(range._Min) || IsInside(range._Max) || range.IsInside(this);
        }
        private int _Min, _Max;
    }
}
