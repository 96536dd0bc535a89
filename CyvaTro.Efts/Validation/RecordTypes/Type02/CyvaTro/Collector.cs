/*
 * Declares the Collector field, record number 824, with one column restricted to a required
 * two-entry list of "Y" and "N".
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class Collector : Serialization.FieldValidation
{
    public Collector()
    {
        Field = "Collector";
        RecordNumber = 824;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "Collector";
            Name = Me.Type02_CyvaTro_Collector_Name;
            Description = Me.Type02_CyvaTro_Collector_Description;
            // This constructor assigns no CharType or Length, unlike its siblings, so the Y/N list
            // is the only constraint this column sets.
            Values = new Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
            };
            // Each entry pairs a one-letter key with its display text.
            Values.AllowableValueCollection = [
                new( [
                    "Y",
                    Me.CyvaTro_Collector_Values_0,
                ]),
                new( [
                    "N",
                    Me.CyvaTro_Collector_Values_1,
                ]),
            ];
        }
    }
}
