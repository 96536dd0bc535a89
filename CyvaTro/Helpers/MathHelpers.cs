using System;

namespace CyvaTro.Helpers
{
    /// <summary>
    /// Rounds pixel sizes to a multiple (the fingerprint images keep widths and heights in multiples of 4).
    /// </summary>
    public static class MathHelpers
    {
        /// <summary>
        /// Largest multiple not above the value, e.g. 10.5 with 4 gives 8.
        /// </summary>
        public static double RoundDown(this double value, int multiple)
        {
            return Math.Floor(value / multiple) * multiple;
        }

        /// <summary>
        /// Smallest multiple not below it: 10.5 gives 12.
        /// </summary>
        public static double RoundUp(this double value, int multiple)
        {
            return Math.Ceiling(value / multiple) * multiple;
        }
    }
}
