/*
 * Splits a mnemonic at underscores into a field and a column, and rebuilds the mnemonic from those
 * two parts.
 */
using System.Diagnostics;

namespace CyvaTro.Efts.Model
{
    [DebuggerDisplay("{Mnemonic}")]
    public class MnemonicInformation
    {
        /// <summary>
        /// Only the first two parts are kept, so A_B_C gives Field A and Column B; with no
        /// underscore, Column stays null.
        /// </summary>
        public MnemonicInformation(string mnemonic)
        {
            var fields = mnemonic.Split('_');
            Field = fields[0];
            if (fields.Length > 1) Column = fields[1];
        }

        /// <summary>
        /// An empty column is stored as null, so both constructors give the same Mnemonic.
        /// </summary>
        public MnemonicInformation(string field, string column)
        {
            Field = field;
            Column = column == string.Empty ? null : column;
        }

        public string Mnemonic => GetMnemonic();

        public string? Field { get; set; }
        public string? Column { get; set; }

        /// <summary>
        /// A column equal to the field collapses to the field alone, so Field X with Column X gives
        /// X.
        /// </summary>
        private string GetMnemonic()
        {
            if (string.IsNullOrEmpty(Column)) return Field!;
            else if (Column!.Equals(Field)) return Field!;
            return Field + "_" + Column;
        }
    }
}
