/*
 * Declares an exception type with only a parameterless constructor.
 */
using System;

namespace telmeren.Math.Exceptions
{
    public class OutOfRangeException : Exception
    {
        public OutOfRangeException()
        {
        }
    }
}
