using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Validations.ColumnValidations;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization
{
    [DebuggerDisplay("{Column}-{Name}")]
    public class ColumnValidation
    {
        public ColumnValidation()
        {
            
        }
        public ColumnValidation(FieldValidation parent, string columnMnemonic = null)
        {
            ParentValidation = parent;
            Column = columnMnemonic;
        }

        /// <summary>
        /// Used for validation. <see cref="Validation.Initialize(EftsFile)"/>
        /// </summary>
        public EftsFile EftsFile { get; private set; }
        /// <summary>
        /// Validation functions to be called when Validate is called on this field
        /// </summary>
        public ColumnValidationFunction[] ValidationFunctions { get; private set; }
        /// <summary>
        /// Subscribe to value changes on another column by its type and have the action called with the new value.
        /// </summary>
        public Dictionary<Type, Action<string>> Subscriptions { get; init; } = new();
        [JsonPropertyName("column")]
        public string Column { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("mandatory")]
        public bool? Mandatory { get; set; } = true;
        [JsonPropertyName("mandatoryIf")]
        public Func<bool> MandatoryIf { get; set; }
        [JsonPropertyName("order")]
        public int Order { get; set; }
        [JsonPropertyName("regex")]
        public string Regex { get; set; }
        [JsonPropertyName("mask")]
        public string Mask { get; set; }
        [JsonPropertyName("maskIf")]
        public MaskComparer[] MaskIf { get; set; }
        [JsonPropertyName("charType")]
        public string CharType { get; set; } = "A";
        [JsonPropertyName("default")]
        public string Default { get; set; }
        [JsonPropertyName("specialChars")]
        public string SpecialChars { get; set; }
        [JsonPropertyName("upperCase")]
        public bool? UpperCase { get; set; }
        [JsonPropertyName("enabled")]
        public bool? Enabled { get; set; } = true;
        [JsonPropertyName("enabledIf")]
        public Func<bool> EnabledIf { get; set; }
        [JsonPropertyName("visibility")]
        public bool? Visibility { get; set; } = true;
        [JsonPropertyName("visibleIf")]
        public Func<bool> VisibleIf { get; set; }
        [JsonPropertyName("age")]
        public MinMax Age { get; set; }
        [JsonPropertyName("height")]
        public MinMax Height { get; set; }
        /// <summary>
        /// Unless configured otherwise, the length defaults to a 1-1 range, a single character.
        /// </summary>
        [JsonPropertyName("length")]
        public MinMax Length { get; set; } = new MinMax(1, 1);
        [JsonPropertyName("between")]
        public MinMax Between { get; set; }
        [JsonPropertyName("dateFormat")]
        public string DateFormat { get; set; } = "yyyyMMdd";
        [JsonPropertyName("description")]
        public string Description { get; set; }
        [JsonPropertyName("multiline")]
        public bool? Multiline { get; set; } = false;
        [JsonPropertyName("rules")]
        public ColumnValidationFunction[] Rules { get; set; }
        [JsonPropertyName("values")]
        public AllowableValues Values { get; set; }
        /// <summary>
        /// Sets the <see cref="EftsFile"/> and calls <see cref="Initialize(object)"/> and then creates the <see cref="ValidationFunctions"/> for the field based on the configuration.
        /// <para>/// <see cref="Validation.Initialize(EftsFile)"/> should be used as the high level Initialize function</para>
        /// </summary>
        /// <param name="eftsFile"></param>
        /// <param name="parameters"></param>
        public void BaseInitialize(EftsFile eftsFile, object parameters)
        {
            // EftsFile is assigned before Initialize so that overrides can read the file. The
            // validation functions are built afterwards, so they reflect whatever Initialize
            // changed.
            EftsFile = eftsFile;
            Initialize(parameters);
            ValidationFunctions = ValidationBuilder.GetValidations(this, EftsFile);
        }
        /// <summary>
        /// Abstract version of <see cref="BaseInitialize(EftsFile, object)"/> for the object but at a column level
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void Initialize(object parameters)
        { }

        public void BaseUpdate(object parameters)
        {
            // Each Base* entry point runs its virtual hook first and then rebuilds
            // ValidationFunctions, so configuration changed by the hook takes effect at once.
            Update(parameters);
            ValidationFunctions = ValidationBuilder.GetValidations(this, EftsFile);
        }
        public virtual void Update(object parameters)
        { }

        public void BaseOnBeforeValueChanged(ref string value)
        {
            // The value is passed by reference, so an override can rewrite it before it is stored.
            OnBeforeValueChanged(ref value);            
            ValidationFunctions = ValidationBuilder.GetValidations(this, EftsFile);
        }
        /// <summary>
        /// Hook into modify the value of a column
        /// </summary>
        /// <param name="value"></param>
        public virtual void OnBeforeValueChanged(ref string value)
        { }

        public FieldValidation ParentValidation { get; set; }
        public int? ColumnNumber { get; set; }
        /// <summary>
        /// Requires ParentValidation to be set.
        /// </summary>
        public bool IsSingleField => ParentValidation.Columns.IsSingleField;
        /// <summary>
        /// Called after the value of a column has changed; notifies the subscribers
        /// </summary>
        /// <param name="value"></param>
        public void BaseOnValueChanged(string value, string previousValue)
        {
            // The hook and the validation rebuild run before subscribers are notified.
            OnValueChanged(value, previousValue);
            ValidationFunctions = ValidationBuilder.GetValidations(this, EftsFile);
            // Look for a value changed subscriber that can call an action.
            // If the type of this column is the same type as the dictionary key, the action contained within the key is called with the value of the field.

            foreach (var sub in _fieldSubscribers.Select(sub => sub.Subscriptions))
                if (sub.TryGetValue(GetType(), out var OnValueChange))
                    OnValueChange.Invoke(value);

            // Column subscribers are also matched on the declaring type, so a nested column class
            // can be addressed through its enclosing type. Field subscribers are matched on the
            // exact runtime type only.
            foreach (var sub in _columnSubscribers.Select(sub => sub.Subscriptions))
            {
                if (sub.TryGetValue(GetType(), out var OnValueChange))
                    OnValueChange.Invoke(value);
                else if (GetType().DeclaringType != null && sub.TryGetValue(GetType().DeclaringType, out OnValueChange))
                    OnValueChange.Invoke(value);
            }
        }

        /// <summary>
        /// Hook into modify the value of a column after the value has changed
        /// </summary>
        /// <param name="value"></param>
        public virtual void OnValueChanged(string value, string previousValue)
        { }
     
        public string[] Validate(object value)
        {
            // Requires BaseInitialize to have run first, because ValidationFunctions is null until
            // then. Empty or null messages are dropped, so an empty array means the value is
            // valid.
            return ValidationFunctions.Select(x => x.Validate(value)).Where(x => !string.IsNullOrEmpty(x)).ToArray();
        }

        #region notification
        /// <summary>
        /// These are HashSets, so adding the same subscriber twice notifies it only once.
        /// ColumnValidation does not override Equals, so it is compared by reference.
        /// </summary>
        private readonly HashSet<ColumnValidation> _columnSubscribers = new();
        private readonly HashSet<FieldValidation> _fieldSubscribers = new();

        public void AddSubscriber(ColumnValidation type) => _columnSubscribers.Add(type);
        public void AddSubscriber(FieldValidation type) => _fieldSubscribers.Add(type);
        #endregion

        /// <summary>
        /// The cell is addressed by the parent's record type and field, then by row and this
        /// column. Row 0 is the first occurrence.
        /// </summary>
        public string Get(int row = 0) => EftsFile[ParentValidation.RecordType, ParentValidation.Field, row, Column];
        public void Set(string value, int row = 0) => EftsFile[ParentValidation.RecordType, ParentValidation.Field, row, Column] = value;
    }
}
