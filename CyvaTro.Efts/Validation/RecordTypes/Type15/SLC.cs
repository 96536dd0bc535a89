/*
 * Declares field 8 of the Palms record as one column of character type "N" whose value must come
 * from a three-entry list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SLC : FieldValidation
{
    public SLC()
    {
        Field = nameof(SLC);
        RecordType = RecordType.Palms;
        RecordNumber = 8;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(SLC);
            Name = Efts.Type15_SLC_Name;
            CharType = "N";
            Description = Efts.Type15_SLC_Description;

            // No Length is set, so the only content restriction given here is the required list of
            // codes "0", "1" and "2". Each code is paired with a description from the Efts
            // resource class, and the suffix numbers match the codes one to one.
            Serialization.AllowableValues values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection{
                    new AllowableValueLine("0", Efts.Type15_SLC_Values_0),
                    new AllowableValueLine("1", Efts.Type15_SLC_Values_1),
                    new AllowableValueLine("2", Efts.Type15_SLC_Values_2)
                }
            };

            Values = values;
        }
    }
}
