/*
 * Validates the CGA field of palm records through one alphanumeric column that has a default value
 * and a required list of seven allowed codes. The field object sets only its identity and record
 * number, leaving name and description to the column.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class CGA : FieldValidation
{
    public CGA() : base()
    {
        Field = "CGA";
        RecordType = RecordType.Palms;
        RecordNumber = 11;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "CGA";
            Name = prop.Type15_CGA_Name;
            // The default WSQ20 is itself one of the listed codes below.
            Default = "WSQ20";
            CharType = "AN";
            // Bounds 3 to 5 fit every listed code: JP2 and PNG have 3 characters, NONE and JP2L
            // have 4, and JPEGB, JPEGL and WSQ20 have 5.
            Length = new MinMax(3, 5);
            Description = prop.Type15_CGA_Description;
            Values = new AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine("NONE", prop.Type15_CGA_Values_0),
                    new AllowableValueLine("WSQ20", prop.Type15_CGA_Values_1),
                    new AllowableValueLine("JPEGB", prop.Type15_CGA_Values_2),
                    new AllowableValueLine("JPEGL", prop.Type15_CGA_Values_3),
                    new AllowableValueLine("JP2", prop.Type15_CGA_Values_4),
                    new AllowableValueLine("JP2L", prop.Type15_CGA_Values_5),
                    new AllowableValueLine("PNG", prop.Type15_CGA_Values_6)
                }
            };
        }
    }
}
