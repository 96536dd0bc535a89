using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RPR : FieldValidation {
    public RPR () {
        Field = "RPR";
        RecordNumber = 96;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "RPR";
            Name = CyvaTro.Efts.Validation.Properties.Efts.RPR_Name;
            Description = CyvaTro.Efts.Validation.Properties.Efts.RPR_Description;
            Values = new CyvaTro.Efts.Serialization.AllowableValues () {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = [new AllowableValueLine ("Y", CyvaTro.Efts.Properties.Resources.Yes), new AllowableValueLine ("N", CyvaTro.Efts.Properties.Resources.No)]
                };
            }

        }
    }
