/*
 * Builds the validation for field RBXD as a single column that is also named RBXD. The field
 * object sets no Name or Description itself; both are set on the column.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RBXD : FieldValidation {
    public RBXD () {
        Field = "RBXD";
        RecordNumber = 2015;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "RBXD";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RBXD_Name;
            CharType = "D";
            // With the pattern yyyyMMdd, a value is four year digits, two month digits and two day
            // digits, with no separators between them.
            DateFormat = "yyyyMMdd";
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.RBXD_Description;
            }

        }
    }
