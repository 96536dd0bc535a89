using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Validations.FieldValidations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization
{
    /// <summary>
    /// Configuration for one field of a record type, normally read from JSON. It holds the field
    /// rules and the column validations, and after BaseInitialize it reads and writes values in the
    /// bound EftsFile.
    /// </summary>
    [DebuggerDisplay("{Field}-{Name}")]
    public class FieldValidation
    {
        public FieldValidation() { }
        /// <summary>
        /// Keyed by the runtime type name, as in FieldValidationDictionary.Add, so two instances of
        /// one subclass get the same key.
        /// </summary>
        public static implicit operator KeyValuePair<string, FieldValidation>(FieldValidation field) => new(field.GetType().Name, field);
        public FieldValidation(RecordTypeValidation parent)
        {
            ParentValidation = parent;
        }

        /// <summary>
        /// Used for validation. <see cref="Validation.Initialize(EftsFile)"/>
        /// </summary>
        public EftsFile EftsFile { get; private set; }
        /// <summary>
        /// Validation functions to be called when Validate is called on this field
        /// </summary>
        public FieldValidationFunction[] ValidationFunctions { get; private set; }
        /// <summary>
        /// Subscribe to value changes on a column by its type and have the action called with the new value.
        /// </summary>
        public Dictionary<Type, Action<string>> Subscriptions { get; init; } = new();
        /// <summary>
        /// Defaults to Demographics. The Get/Set helpers and Validation.AddField route through this
        /// value, not through ParentValidation.
        /// </summary>
        public RecordType RecordType { get; set; } = RecordType.Demographics;
        [JsonPropertyName("field")]
        public string Field { get; set; }
        [JsonPropertyName("recordNumber")]
        public int? RecordNumber { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("occurrences")]
        public MinMax Occurrences { get; set; } = new MinMax(0, 1);
        [JsonPropertyName("occurrenceIf")]
        public Func<bool> OccurrenceIf { get; set; }
        [JsonPropertyName("visibleIf")]
        public Func<bool> VisibleIf { get; set; }
        [JsonPropertyName("enabled")]
        public bool? Enabled { get; set; } = true;
        [JsonPropertyName("enabledIf")]
        public Func<bool> EnabledIf { get; set; }
        [JsonPropertyName("visibility")]
        public bool? Visibility { get; set; } = true;
        [JsonPropertyName("description")]
        public string Description { get; set; }
        private ColumnValidationCollection _columns = new ColumnValidationCollection();
        [JsonPropertyName("columns")]
        public ColumnValidationCollection Columns 
        { 
            get { return _columns; }
            // Only assigning Columns numbers and reparents every column. Columns added to the
            // collection in place later keep a null ColumnNumber.
            set { _columns = value; InitializeColumns(); }
        }
        public ColumnValidation FirstColumn => Columns.FirstOrDefault();
        /// <summary>
        /// With the default Occurrences of (0, 1) the field is single-row; a maximum of 2 or more
        /// makes it multi-row.
        /// </summary>
        public bool IsMultiRow => Occurrences.Maximum > 1;
        [JsonPropertyName("rules")]
        public FieldValidationFunction[] Rules { get; set; }

        /// <summary>
        /// Sets the <see cref="EftsFile"/> and calls <see cref="Initialize(object)"/> and then creates the <see cref="ValidationFunctions"/> for the field based on the configuration.
        /// <para>/// <see cref="Validation.Initialize(EftsFile)"/> should be used as the high level Initialize function</para>
        /// </summary>
        /// <param name="eftsFile"></param>
        /// <param name="parameters"></param>
        public void BaseInitialize(EftsFile eftsFile, object parameters)
        {
            // Order matters: EftsFile and the state set by Initialize must be in place before
            // ValidationBuilder builds the functions from this object.
            EftsFile = eftsFile;
            Initialize(parameters);
            ValidationFunctions = ValidationBuilder.GetValidations(this);
        }
        /// <summary>
        /// Abstract version of <see cref="BaseInitialize(EftsFile, object)"/> for the object but at a field level
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void Initialize(object parameters)
        { }

        public void BaseUpdate(object parameters)
        {
            Update(parameters);
            // Rebuilt after Update so that rules depending on the new parameters take effect.
            ValidationFunctions = ValidationBuilder.GetValidations(this);
        }
        public virtual void Update(object parameters)
        { }

        /// <summary>
        /// For each validation rule they should return an empty string if the validation passed or the error message if it failed
        /// </summary>
        /// <param name="value"></param>
        public string[] Validate(Field value)
        {
            // Requires BaseInitialize first, because ValidationFunctions is null until then. A
            // rule passes by returning null or empty, and only non-empty messages are kept.
            return ValidationFunctions.Select(x => x.Validate(value)).Where(x => !string.IsNullOrEmpty(x)).ToArray();
        }

        private void InitializeColumns()
        {
            // A lone column lends its Name and Description only where the field has none of its
            // own.
            if (_columns.Count == 1)
            {
                var column = Columns[0];
                Name ??= column.Name;
                Description ??= column.Description;
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].ColumnNumber = i;
                Columns[i].ParentValidation = this;
            }
        }

        public RecordTypeValidation ParentValidation { get; set; }

        #region helpers for fields
        /// <summary>
        /// The mnemonic overloads need at least one column, because FirstColumn is null otherwise.
        /// The number overloads need RecordNumber to be set.
        /// </summary>
        public string Get(int row = 0) => EftsFile[RecordType, Field, row, FirstColumn.Column];
        public string Get(int row, int column) => EftsFile[RecordType, RecordNumber.Value, row, column];
        public void Set(string value, int row = 0) => EftsFile[RecordType, Field, row, FirstColumn.Column] = value;
        public void Set(string value, int row, int column) => EftsFile[RecordType, RecordNumber.Value, row, column] = value;
        /// <summary>
        /// Get the entire field, all rows
        /// </summary>
        public Field GetField() => EftsFile[RecordType, RecordNumber.Value];

        public void AddRow(int row)
        {
            var fieldRows = GetField();
            if (fieldRows == null) return;
            // Pads the field so that index row exists. For example, row 3 with 1 existing subfield
            // gives a diff of 2, adds 3 subfields and ends with 4. A row already below the count
            // adds nothing.
            var diff = row - fieldRows.Count;
            
            for (int j = 0; j <= diff; j++)
            {
                SubField subField = new SubField(fieldRows, fieldRows.Count);
                foreach (var columnMnemonics in Columns)
                {
                    // Each new subfield gets one empty item per column, indexed by ColumnNumber,
                    // so the columns must already be numbered.
                    subField.Add(new InformationItem(subField, columnMnemonics.ColumnNumber.Value));
                }
                fieldRows.Add(subField);
            }
        }
        #endregion
    }
}
