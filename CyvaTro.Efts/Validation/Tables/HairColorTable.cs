/*
 * Maps three-letter hair color codes to display text from the HairColors resource properties. The
 * read-only dictionary is built once, during static initialization.
 */
using CyvaTro.Efts.Validation.Properties;
using System.Collections.ObjectModel;

namespace CyvaTro.Efts.Validation.Tables
{
    public static class HairColorTable
    {
        /// <summary>
        /// The wrapper blocks adding or removing codes. A duplicate key in GetList would throw
        /// while the type initializes, leaving the class unusable.
        /// </summary>
        public static readonly ReadOnlyDictionary<string, string> List = new(dictionary: GetList());
        private static Dictionary<string, string> GetList()
        {
            // Codes spelled the same as in EyeColorTable, such as BLK or GRY, still resolve to
            // HairColors text here.
            return new Dictionary<string, string>()
        {
            {"BAL", HairColors.BAL},
            {"BLK", HairColors.BLK},
            {"BLN", HairColors.BLN},
            {"BRO", HairColors.BRO},
            {"GRY", HairColors.GRY},
            {"RED", HairColors.RED},
            {"SDY", HairColors.SDY},
            {"WHI", HairColors.WHI},
            {"BLU", HairColors.BLU},
            {"GRN", HairColors.GRN},
            {"ONG", HairColors.ONG},
            {"PNK", HairColors.PNK},
            {"PLE", HairColors.PLE}
        };
        }
    }
}
