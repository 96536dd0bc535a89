/*
 * Maps three-letter eye color codes to display text from the EyeColors resource properties. The
 * dictionary is built once, during static initialization.
 */
using CyvaTro.Efts.Validation.Properties;
using System.Collections.ObjectModel;

namespace CyvaTro.Efts.Validation.Tables
{
    public static class EyeColorTable
    {
        /// <summary>
        /// Callers can look codes up but cannot add or remove them. Lookups are case-sensitive
        /// because no comparer is passed.
        /// </summary>
        public static readonly ReadOnlyDictionary<string, string> List = new(dictionary: GetList());
        private static Dictionary<string, string> GetList()
        {
            return new Dictionary<string, string>()
        {
            {"BLK", EyeColors.BLK},
            {"BLU", EyeColors.BLU},
            {"BRO", EyeColors.BRO},
            {"GRY", EyeColors.GRY},
            {"GRN", EyeColors.GRN},
            {"HAZ", EyeColors.HAZ},
            {"MAR", EyeColors.MAR},
            {"MUL", EyeColors.MUL},
            {"PNK", EyeColors.PNK}
        };
        }
    }
}
