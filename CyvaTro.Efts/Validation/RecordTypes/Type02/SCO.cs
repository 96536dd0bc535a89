/*
 * Validates field SCO with one column that takes its name and description from resources.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class SCO : FieldValidation {
    public SCO () {
        Field = "SCO";
        RecordNumber = 7;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "SCO";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.SCO_Name;
            CharType = "ANS";
            // UpperCase is set together with length bounds 9 and 19. SID is the only other column
            // here that sets UpperCase, and these two are the only columns whose lower bound is
            // above 1.
            UpperCase = true;
            Length = new (9, 19);
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.SCO_Description;
            }

        }
    }
