/*
 * Declares the ApostillePriority field, record number 813, with one "N" column whose value is
 * matched against a fixed allowable-value list.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class ApostillePriority : Serialization.FieldValidation
{
    public ApostillePriority()
    {
        Field = "ApostillePriority";
        RecordNumber = 813;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "ApostillePriority";
            Name = Me.Type02_CyvaTro_ApostillePriority_Name;
            CharType = "N";
            Description = Me.Type02_CyvaTro_ApostillePriority_Description;
            // Required is true here. Sorted and ShowKeyValue are false, the same display flags as
            // every other list-backed field in this extension.
            Values = new Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
            };
            // The collection has exactly one entry: the key "0" paired with its display text. That
            // makes "0" the only listed value.
            Values.AllowableValueCollection = [
                new( [
                    "0",
                    Me.CyvaTro_ApostillePriority_Values_0,
                ]),
            ];
        }
    }
}
