/*
 * Validates field SID with one column that combines character, case and length settings with a
 * list of rules.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Validation.Rules;
using CyvaTro.Efts.Validations.ColumnValidations;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class SID : FieldValidation {
    public SID () {
        Field = "SID";
        RecordNumber = 15;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "SID";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.SID_Name;
            CharType = "ANS";
            SpecialChars = "-";
            UpperCase = true;
            Length = new (3, 10);
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.SID_Description;
            // Rules holds a single StateNumber rule, which is built with this column as its
            // argument. It sits alongside the CharType "ANS", hyphen SpecialChars, UpperCase and
            // length bounds 3 and 10 set above.
            Rules = [
                new StateNumber (this)
                ];
            }

        }
    }
