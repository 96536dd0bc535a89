/*
 * Declares the Archive field, record number 800, with one "N" column of length 1 to 6. Its value
 * list is not marked required.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class Archive : Serialization.FieldValidation
{
    public Archive()
    {
        Field = "Archive";
        RecordNumber = 800;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "Archive";
            Name = Me.Type02_CyvaTro_Archive_Name;
            CharType = "N";
            Length = new Model.MinMax(1, 6);
            Description = Me.Type02_CyvaTro_Archive_Description;
            // Required is false here, whereas ApostillePriority, Collector, DOC1 and DOC2 set the
            // same flag to true.
            Values = new Serialization.AllowableValues
            {
                Required = false,
                Sorted = false,
                ShowKeyValue = false,
            };
            // There are two keyed entries, "365" and "1825", each paired with display text. With 3
            // and 4 digits, both fit the 1 to 6 length range.
            Values.AllowableValueCollection = [
                new( [
                    "365",
                    Me.CyvaTro_Archive_Values_1,
                ]),
                new( [
                    "1825",
                    Me.CyvaTro_Archive_Values_2,
                ]),
            ];
        }
    }
}
