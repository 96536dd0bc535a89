/*
 * Builds the validation for field RBUD from two nested column validations, RBFN and RBFT. Each is
 * created with this field as parent and added to a ColumnValidationCollection, which is then
 * assigned to Columns.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RBUD : FieldValidation {
    public RBUD () {
        Field = "RBUD";
        RecordNumber = 2064;
        Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBUD_Name;
        Description = global::CyvaTro.Efts.Validation.Properties.Efts.RBUD_Description;
        var columns = new ColumnValidationCollection ();
        columns.Add (new RBFN (this));
        columns.Add (new RBFT (this));
        Columns = columns;
        }

    public class RBFN : ColumnValidation {
        public RBFN (FieldValidation parent) : base (parent) {
            Column = "RBFN";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBUD_RBFN_Name;
            CharType = "ANS";
            Length = new (1, 50);
            }
        }

    public class RBFT : ColumnValidation {
        public RBFT (FieldValidation parent) : base (parent) {
            Column = "RBFT";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBUD_RBFT_Name;
            CharType = "ANS";
            Length = new (1, 100);
            // RBFT is the only column of this field with its own Description. RBFN has just a
            // name, CharType "ANS" and length bounds 1 and 50, against 1 and 100 here.
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.RBUD_RBFT_Description;
            }

        }
    }
