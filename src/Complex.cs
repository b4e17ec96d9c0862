/*
 * Represents a complex number as a mutable pair of doubles, with its magnitude, phase, text form
 * and the four arithmetic operators. Each operator builds a new value from the operands' real and
 * imaginary parts. Division is the only operation that throws.
 */
namespace telmeren.Math
{
    /// <summary>
    /// Complex number
    /// </summary>
    public struct Complex
    {
        /// <summary>
        /// real part
        /// </summary>
        public double Re;

        /// <summary>
        /// imaginary part
        /// </summary>
        public double Im;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public Complex(double re, double im)
        {
            Re = re;
            Im = im;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Complex(Complex c)
        {
            Re = c.Re;
            Im = c.Im;
        }

        public static Complex Zero => new Complex(0, 0);

        /// <summary>
        /// Returns magnitude of complex number
        /// </summary>
        public double Magnitude => System.Math.Sqrt((Re * Re) + (Im * Im));

        /// <summary>
        /// Returns phase of complex number
        /// </summary>
        public double Phase => System.Math.Atan2(Im, Re);

        /// <summary>
        /// Returns squared magnitude of complex number
        /// </summary>
        public double SquaredMagnitude => ((Re * Re) + (Im * Im));

        /// <summary>
        /// Returns string representation of complex number
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            // The sign of Im is written separately and then its absolute value, so 1-2j prints as
            // "1-2j" rather than "1+-2j". A negative zero is not less than zero, so it prints with
            // a plus sign. Numbers use the current culture.
            return $"{Re}{(Im < 0 ? "-" : "+")}{System.Math.Abs(Im)}j";
        }

        /// <summary>
        /// Adds two complex numbers
        /// </summary>
        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.Re + b.Re, a.Im + b.Im);
        }

        /// <summary>
        /// Subtracts two complex numbers
        /// </summary>
        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.Re - b.Re, a.Im - b.Im);
        }

        /// <summary>
        /// Multiplies two complex numbers
        /// </summary>
        public static Complex operator *(Complex a, Complex b)
        {
            // Expands the product using j squared equal to -1. For example, (1+2j)(3+4j) gives 3-8
            // for the real part and 4+6 for the imaginary part, that is -5+10j.
            return new Complex(a.Re * b.Re - a.Im * b.Im, a.Re * b.Im + a.Im * b.Re);
        }

        /// <summary>
        /// Divides two complex numbers
        /// </summary>
        /// <exception cref="System.DivideByZeroException">Thrown when divided by 0</exception>
        public static Complex operator /(Complex a, Complex b)
        {
            // g is the squared magnitude of the divisor, and the result is a times the conjugate
            // of b, divided by g. For (1+2j)/(3+4j), g is 25 and the result is (11+2j)/25, which
            // is 0.44+0.08j.
            double g = b.Re * b.Re + b.Im * b.Im;
            // The comparison is exact, so only a divisor whose squared magnitude is exactly zero
            // throws.
            if (g == 0)
                throw new System.DivideByZeroException();
            return new Complex((a.Re * b.Re + a.Im * b.Im) / g, (a.Im * b.Re - a.Re * b.Im) / g);
        }
    }
}
