/*
 * Holds an optional lower and upper bound, compares by the two bounds and formats them for
 * display.
 */
namespace CyvaTro.Efts.Model
{
    public class MinMax
    {
        public MinMax()
        {
        }

        /// <summary>
        /// Sets both bounds to the same value, so ToString prints the single number.
        /// </summary>
        public MinMax(int minimum)
        {
            this.Minimum = minimum;
            this.Maximum = minimum;
        }

        public MinMax(int? min, int? max, bool allowZero = false)
        {
            this.Minimum = min;
            this.Maximum = max;
            AllowZero = allowZero;
        }

        public int? Minimum { get; set; }

        public int? Maximum { get; set; }
        public bool AllowZero { get; set; }

        /// <summary>
        /// AllowZero is ignored here and in GetHashCode, so two ranges differing only in that flag
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (Minimum == ((MinMax)obj).Minimum) && (Maximum == ((MinMax)obj).Maximum);
        }

        /// <summary>
        /// Null counts as 0, so Minimum 2 and Maximum 5 hash to 2 + 500 = 502.
        /// </summary>
        public override int GetHashCode()
        {
            return Minimum.GetValueOrDefault() + (Maximum.GetValueOrDefault() * 100);
        }

        /// <summary>
        /// For example, (null, 5) gives "&lt; 5", (3, null) gives "3+", (4, 4) gives "4" and (1, 3)
        /// gives "1-3".
        /// </summary>
        public override string ToString()
        {
            if (Minimum == null && Maximum == null) return string.Empty;
            if (Minimum == null) return $"< {Maximum}";
            if (Maximum == null) return $"{Minimum}+";
            if (Minimum == Maximum) return $"{Minimum}";
            return $"{Minimum}-{Maximum}";
        }
    }
}
