/*
 * Validates field SEX with one column whose name and description come from Sex rather than from
 * the Efts resources. Its allowed values are a SEX_Values instance from the AllowableValues
 * namespace imported above.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class SEX : FieldValidation {
    public SEX () {
        Field = "SEX";
        RecordNumber = 24;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "SEX";
            Name = Sex.Name;
            Description = Sex.Description;
            Values = new SEX_Values ();
            }

        }
    }
