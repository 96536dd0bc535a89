/*
 * Validates field RES through one column of CharType "ANS" with length bounds 1 and 120. Its name
 * and description come from resources.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RES : FieldValidation {
    public RES () {
        Field = "RES";
        RecordNumber = 41;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "RES";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RES_Name;
            CharType = "ANS";
            Length = new (1, 120);
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.RES_Description;
            // Multiline is true here, and this is the only column among these fields that sets it.
            Multiline = true;
            }

        }
    }
