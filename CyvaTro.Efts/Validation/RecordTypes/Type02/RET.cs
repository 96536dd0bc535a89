/*
 * Validates field RET with a single column whose value is checked against a fixed list, with no
 * CharType or Length. The list is an AllowableValues set holding keys Y and N, labelled with the
 * shared Yes and No resource strings.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;
public class RET : FieldValidation {
    public RET () {
        Field = "RET";
        RecordNumber = 5;
        var columns = new ColumnValidationCollection ();
        columns.Add (new Column (this));
        Columns = columns;
        }

    public class Column : ColumnValidation {
        public Column (FieldValidation parent) : base (parent) {
            Column = "RET";
            Name = global::CyvaTro.Efts.Validation.Properties.Efts.RET_Name;
            Description = global::CyvaTro.Efts.Validation.Properties.Efts.RET_Description;
            Values = new global::CyvaTro.Efts.Serialization.AllowableValues () {
                // Required is true. The list is built with a collection expression, and RPR builds
                // an identical but separate set, so a change made here does not reach RPR.
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = [new AllowableValueLine ("Y", global::CyvaTro.Efts.Properties.Resources.Yes), new AllowableValueLine ("N", global::CyvaTro.Efts.Properties.Resources.No)]
                };
            }

        }
    }
