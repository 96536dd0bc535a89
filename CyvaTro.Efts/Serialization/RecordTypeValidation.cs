/*
 * Holds the field validations for one record type and resolves them by mnemonic or by type. Fields
 * added through Add or the FieldValidations setter get this object as their parent. The type
 * lookups tell field types, column types nested in a field type and other column types apart, and
 * each search throws when more than one match exists.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization
{
    [DebuggerDisplay("RecordType: {RecordType}")]
    public class RecordTypeValidation
    {
        public RecordTypeValidation() { }
        public RecordTypeValidation(RecordType recordType)
        {
            RecordType = recordType;
        }
        [JsonPropertyName("recordType")]
        public RecordType? RecordType { get; set; }
        [JsonPropertyName("occurrences")]
        public MinMax Occurrences { get; set; } = new(1);
        [JsonPropertyName("upperCase")]
        public bool? UpperCase { get; set; }
        private FieldValidationDictionary _fieldValidationDictionary = new FieldValidationDictionary();
        [JsonPropertyName("fields")]
        public FieldValidationDictionary FieldValidations 
        { 
            get => _fieldValidationDictionary; 
            // Swapping in a new dictionary reparents all its fields; fields added later straight
            // to that dictionary are not reparented, unlike those added through Add below.
            set
            {
                _fieldValidationDictionary = value;
                // Set the parent
                foreach (var fieldValidation in _fieldValidationDictionary.Values)
                {
                    fieldValidation.ParentValidation = this;
                }
            }
        }

        public FieldValidation this[string mnemonic] => FieldValidations[mnemonic];
        public ColumnValidation this[string mnemonic, string columnMnemonic] => FieldValidations[mnemonic, columnMnemonic];
        public F GetField<F>() where F : FieldValidation => GetFieldValidation(typeof(F)) as F;
        /// <summary>
        /// Returns the first column of the field of type F, or null when no such field exists.
        /// </summary>
        public ColumnValidation GetFirstColumn<F>() where F : FieldValidation => GetColumnValidation(typeof(F));
        public C GetColumn<C>() where C : ColumnValidation => GetColumnValidation(typeof(C)) as C;

        private FieldValidation GetFieldValidation(Type fieldType)
        {
            return FieldValidations.Values.SingleOrDefault(x => x.GetType() == fieldType);
        }
        private ColumnValidation GetColumnValidation(Type fieldType)
        {
            // A field type resolves to that field's first column.
            if (fieldType.IsSubclassOf(typeof(FieldValidation)))
            {
                return GetFieldValidation(fieldType)?.FirstColumn;
            }
            // is column type as type T
            else if (fieldType.DeclaringType?.IsSubclassOf(typeof(FieldValidation)) ?? false)
            {
                // A column class nested inside a field class is searched only within that field's
                // columns, so equal column types in other fields don't clash.
                var fieldValidation = FieldValidations.Values.SingleOrDefault(x => x.GetType() == fieldType.DeclaringType);
                if (fieldValidation == null) return null;
                return fieldValidation.Columns.SingleOrDefault(x => x.GetType() == fieldType);
            }

            // Any other column type is searched across every field, and this throws if two fields
            // hold that column type.
            return FieldValidations.Values.SelectMany(x => x.Columns).SingleOrDefault(x => x.GetType() == fieldType);
        }

        public void Add(FieldValidation fieldValidation)
        {
            // Keyed by type name, so adding a second field of the same type throws from
            // Dictionary.Add.
            _fieldValidationDictionary.Add(fieldValidation.GetType().Name, fieldValidation);
            fieldValidation.ParentValidation = this;
        }
    }
}
