/*
 * Builds the validation for field RBTED: a FieldValidation whose constructor fills a
 * ColumnValidationCollection with one instance of each of three nested ColumnValidation classes,
 * passing itself as parent to each. Names and descriptions are read from the Efts resource class.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RBTED : FieldValidation {
    public RBTED () {
        Field = "RBTED";
        RecordNumber = 2069;
        Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBTED_Name;
        Description = global::CyvaTro.Efts.Validation.Properties.Efts.RBTED_Description;
        var columns = new ColumnValidationCollection ();
        // Columns are added as DORBE, RBT, RBEI, which is not the order the nested classes are
        // declared in. The collection order is the one the field carries.
        columns.Add (new DORBE (this));
        columns.Add (new RBT (this));
        columns.Add (new RBEI (this));
        Columns = columns;
        }

    public class DORBE : ColumnValidation {
        public DORBE (FieldValidation parent) : base (parent) {
            Column = "DORBE";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBTED_DORBE_Name;
            // DORBE sets CharType "D" but no Length, unlike the other two columns of this field.
            CharType = "D";
            }
        }

    public class RBEI : ColumnValidation {
        public RBEI (FieldValidation parent) : base (parent) {
            Column = "RBEI";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBTED_RBEI_Name;
            CharType = "ANS";
            Length = new (1, 300);
            }

        }

    public class RBT : ColumnValidation {
        public RBT (FieldValidation parent) : base (parent) {
            Column = "RBT";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBTED_RBT_Name;
            CharType = "N";
            Length = new (1, 2);
            }

        }
    }
