/*
 * Sets up validation for a single-column field of a Type 14 fingerprint record whose column takes
 * a short alphanumeric code from a fixed list of seven entries, with WSQ20 preset as its default.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for CGA field
/// </summary>
public class CGA : FieldValidation
{
    public CGA()
    {
        Field = nameof(CGA);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 11;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(CGA);
            Name = Properties.Efts.Type14_CGA_Name;
            // The default, WSQ20, is itself one of the allowable codes below, so the default and
            // the allowable list agree.
            Default = "WSQ20";
            CharType = "AN";
            // The first Length argument, 3, equals the length of the shortest listed codes, JP2
            // and PNG, while the longest listed codes, JPEGB and JPEGL, have five characters.
            Length = new(3, 7);
            Description = Properties.Efts.Type14_CGA_Description;
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new()
                    {
                        new("NONE", Properties.Efts.Type14_CGA_Values_0),
                        new("WSQ20", Properties.Efts.Type14_CGA_Values_1),
                        new("JPEGB", Properties.Efts.Type14_CGA_Values_2),
                        new("JPEGL", Properties.Efts.Type14_CGA_Values_3),
                        new("JP2", Properties.Efts.Type14_CGA_Values_4),
                        new("JP2L", Properties.Efts.Type14_CGA_Values_5),
                        new("PNG", Properties.Efts.Type14_CGA_Values_6),
                    }
            };
        }
    }
}
