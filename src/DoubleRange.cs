/*
 * Holds an inclusive interval of doubles whose bounds can change after construction. Length,
 * midpoint and containment are always computed from the current Min and Max.
 */
namespace telmeren.Math
{
    /// <summary>
    /// Represents a range of floating point numbers.
    /// </summary>
    public class DoubleRange
    {
        /// <summary>
        /// Creates a new <see cref="DoubleRange"/> instance.
        /// </summary>
        public DoubleRange(double min, double max)
        {
            // The bounds are not ordered. If min is above max, Length is negative and IsInside
            // returns false for every value.
            this._min = min;
            this._max = max;
        }

        /// <summary>
        /// Lower bound.
        /// </summary>
        public double Min { get { return this._min; } set { this._min = value; } }
        private double _min;

        /// <summary>
        /// Upper bound.
        /// </summary>
        public double Max { get { return this._max; } set { this._max = value; } }
        private double _max;

        /// <summary>
        /// Range between <see cref="Min"/> and <see cref="Max"/>.
        /// </summary>
        public double Length { get { return this.Max - this.Min; } }

        /// <summary>
        /// Orta deger.
        /// </summary>
        public double Mean { get { return (this.Max + this.Min) / 2; } }

        /// <summary>
        /// Returns <see langword="true"/> if specified value is between <see cref="Min"/> and <see cref="Max"/>.
        /// </summary>
        public bool IsInside(double x)
        {
            // Both bounds are inclusive. For the range 2 to 6, the values 2 and 6 are inside,
            // Length is 4 and Mean is 4.
            return x >= this.Min && x <= this.Max;
        }

        /// <summary>
        /// Returns <see langword="true"/> if specified range is between <see cref="Min"/> and <see cref="Max"/>.
        /// </summary>
        public bool IsInside(DoubleRange range)
        {
            // True only when both ends of the given range lie within this one, so a range equal to
            // this one counts as inside.
            return this.IsInside(range.Min) && this.IsInside(range.Max);
        }

        /// <summary>
        /// Returns <see langword="true"/> if specified range intersects with current range.
        /// </summary>
        public bool IsOverlapping(DoubleRange range)
        {
            // True when at least one end of the given range lies within this one, or when the given
            // range holds this one. For this range 0 to 10, the range 8 to 15 overlaps because 8 is
            // inside, and the range -5 to 15 overlaps because it holds this one.
            return this.IsInside(range.Min) || this.IsInside(range.Max) || range.IsInside(this);
        }
    }
}
