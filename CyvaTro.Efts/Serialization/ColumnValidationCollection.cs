/*
 * List of column validations that can be looked up by column mnemonic or by exact runtime type;
 * both lookups return null when nothing matches and throw when several entries match.
 */
using System.Linq;
using System.Collections.Generic;

namespace CyvaTro.Efts.Serialization
{
    public class ColumnValidationCollection : List<ColumnValidation>
    {
        public bool IsSingleField => this.Count() == 1;
        public ColumnValidation this[string column] => this.SingleOrDefault(x => x.Column == column);

        public ColumnValidation Get<F>() where F : ColumnValidation
        {
            return this.SingleOrDefault(x => x.GetType() == typeof(F));
        }
    }
}
