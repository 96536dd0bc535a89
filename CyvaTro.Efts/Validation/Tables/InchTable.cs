/*
 * Supplies the inch values 0 through 11, each key mapped to its own decimal text.
 */
using System.Collections.Generic;

namespace CyvaTro.Efts.Validation.Tables
{
    public static class InchTable
    {
        public static Dictionary<int, string> List
        {
            get
            {
                // Every get builds a fresh dictionary of twelve entries. Key 0 maps to "0" and key
                // 11 maps to "11".
                Dictionary<int, string> inches = new();
                for (int x = 0; x <= 11; x++)
                {
                    inches.Add(key: x, value: $"{x}");
                }
                return inches;
            }
        }
    }
}
