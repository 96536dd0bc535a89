/*
 * Supplies the whole-foot values 4 through 7, each key mapped to its own decimal text.
 */
namespace CyvaTro.Efts.Validation.Tables
{
    using System.Collections.Generic;

    public static class FeetTable
    {
        public static Dictionary<int, string> List
        {
            get
            {
                // Each get builds a new dictionary, so a caller's changes never reach other
                // callers. For example, key 5 maps to "5".
                Dictionary<int, string> feet = new();
                for (int x = 4; x <= 7; x++)
                {
                    feet.Add(key: x, value: $"{x}");
                }
                return feet;
            }
        }
    }
}
