/*
 * Validates field RFP through one column of CharType "ANS" with length bounds 1 and 75, and takes
 * its name and description from resources.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RFP : FieldValidation {
    public RFP () {
        Field = "RFP";
        RecordNumber = 37;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "RFP";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RFP_Name;
            CharType = "ANS";
            // SpecialChars holds four characters as written: comma, space, hyphen and slash. The
            // space between the comma and the hyphen is part of the string, so trimming the string
            // would drop it.
            SpecialChars = ", -/";
            Length = new (1, 75);
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.RFP_Description;
            }

        }
    }
