/*
 * Describes the AKA field of a Type02 record as validation metadata. The constructor builds one
 * text column linked back to this field, puts it in a fresh collection and assigns that collection
 * to Columns only once it is filled.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

/// <summary>
/// Also Known As
/// </summary>
public class AKA : Serialization.FieldValidation
{

    /// <summary>
    /// Instantiate new AKA
    /// </summary>
    public AKA()
    {
        Field = "AKA";
        // RecordType is not set here, unlike the fingerprint fields below, so it keeps whatever
        // value the base class gives it.
        RecordNumber = 19;
        // Occurrence bounds of 0 and 10 let the field be absent or repeat, unlike the Type04
        // fields, which leave Occurrences unset.
        Occurrences = new Model.MinMax(0, 10);
        Serialization.ColumnValidationCollection c = new Serialization.ColumnValidationCollection();
        c.Add(new Column(this));

        Columns = c;
    }

    /// <summary>
    /// AKA Column
    /// </summary>
    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent)
        {
            Column = "AKA";
            Name = Properties.Efts.AKA_Name;
            CharType = "ANS";
            SpecialChars = ",- ";
            Length = new Model.MinMax(3, 50);
            Description = Properties.Efts.AKA_Description;
            // FullName is given this column so the rule can read the column's settings when it
            // runs.
            Rules = new Validations.ColumnValidations.ColumnValidationFunction[] { new Rules.FullName(this) };
        }
    }
}
