/*
 * Validates field SDOB with one column of CharType "D" that sets no Length or DateFormat, so the
 * base class handling of those unset properties applies. RBXD, by contrast, adds DateFormat
 * yyyyMMdd.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class SDOB : FieldValidation {
    public SDOB () {
        Field = "SDOB";
        RecordNumber = 2007;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "SDOB";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.SDOB_Name;
            CharType = "D";
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.SDOB_Description;
            }

        }
    }
