/*
 * Declares the Citizenship field, record number 830, as one "AN" column of length 1 to 10. Its
 * value list offers three keys, each with explanatory text.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class Citizenship : Serialization.FieldValidation
{
    public Citizenship()
    {
        Field = "Citizenship";
        RecordNumber = 830;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "Citizenship";
            Name = Me.Type02_CyvaTro_Citizenship_Name;
            CharType = "AN";
            // The upper bound of 10 covers the longest key, "RESIDENT", which has 8 characters.
            Length = new Model.MinMax(1, 10);
            Description = Me.Type02_CyvaTro_Citizenship_Description;
            Values = new Serialization.AllowableValues
            {
                Required = false,
                Sorted = false,
                ShowKeyValue = false,
            };
            // Unlike the other value lists here, the display texts are literal strings written
            // inline rather than properties. Changing their wording therefore means editing this
            // file; the keys CITIZEN, RESIDENT and OTHER stay as written.
            Values.AllowableValueCollection = [
                new( [
                    "CITIZEN",
                    "I am a United States Citizen",
                ]),
                new( [
                    "RESIDENT",
                    "I am a Lawful Permanent Resident or Green Card Holder of the United States.",
                ]),
                new( [
                    "OTHER",
                    "I am not a US Citizen or Lawful Permanent Resident.",
                ]),
            ];
        }
    }
}
