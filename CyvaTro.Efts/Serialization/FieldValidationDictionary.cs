/*
 * Maps keys to field validations, normally keyed by runtime type name, while also letting callers
 * find an entry by field mnemonic. The single-string indexer tries the key first and then falls
 * back to the first entry whose Field matches, so with repeated mnemonics the result depends on
 * enumeration order.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.Efts.Serialization
{
    public class FieldValidationDictionary : Dictionary<string, FieldValidation>
    {

        public FieldValidationDictionary() : base() { }
        public FieldValidationDictionary(IEnumerable<FieldValidation> fieldValidation)
        {
            foreach (var field in fieldValidation)
            {
                Add(field.GetType().Name, field);
            }
        }
        public void Add(FieldValidation field) => Add(field.GetType().Name, field);

        /// <summary>
        /// Get or set fields based on the key or a field mnemonic
        /// </summary>
        /// <param name="mnemonic"></param>
        /// <returns></returns>
        public new FieldValidation this[string mnemonic]
        {
            get
            {
                if (TryGetValue(mnemonic, out var field))
                    return field;
                // Returns null when neither a key nor a mnemonic matches.
                field = this.FirstOrDefault(x => x.Value.Field == mnemonic).Value;
                return field;
            }
            set
            {
                // Adds under the given string when nothing matches; otherwise replaces the entry
                // found by key or by first mnemonic match, keeping that entry's existing key.
                if (this[mnemonic] == null)
                {
                    Add(mnemonic, value);
                }
                else
                {
                    var key = ContainsKey(mnemonic) ? mnemonic : this.First(x => x.Value.Field == mnemonic).Key;
                    base[key] = value;
                }
            }
        }
        /// <summary>
        /// Get column
        /// </summary>
        /// <param name="mnemonic"></param>
        /// <returns></returns>
        public ColumnValidation this[string mnemonic, string subField]
        {
            get
            {
                if (!TryGetValue(mnemonic, out var field))
                    return null;
                // The column lookup is by key only; an empty or null column name falls back to the
                // key itself, so ("Foo", null) looks for column "Foo" in Foo's columns.
                if (string.IsNullOrEmpty(subField))
                    subField = mnemonic;
                return field.Columns[subField];
            }
        }

        /// <summary>
        /// Null when no field validation has this record number.
        /// </summary>
        public FieldValidation this[int recordNumber] => this.FirstOrDefault(x => x.Value.RecordNumber == recordNumber).Value;
    }
}
