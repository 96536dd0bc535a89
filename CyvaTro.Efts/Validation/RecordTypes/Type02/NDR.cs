/*
 * Defines field NDR as one numeric column whose value list is a required set of thirteen keys,
 * each paired with a numbered resource text.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class NDR : FieldValidation
    {
        public NDR()
        {
            Field = "NDR";
            // RecordNumber 98 is the highest in this group of fields.
            RecordNumber = 98;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "NDR";
                Name = Properties.Efts.NDR_Name;
                CharType = "N";
                // Keys below run from one to two digits, within the upper value 3 given to Length.
                Length = new(1, 3, false);
                Description = Properties.Efts.NDR_Description;
                // Keys skip 4 and 5, so resource suffixes follow list position, not key: key "1"
                // pairs with NDR_Values_0 and key "15" with NDR_Values_12.
                Values = new()
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection =
                    [
                        ["1", Properties.Efts.NDR_Values_0],
                        ["2", Properties.Efts.NDR_Values_1],
                        ["3", Properties.Efts.NDR_Values_2],
                        ["6", Properties.Efts.NDR_Values_3],
                        ["7", Properties.Efts.NDR_Values_4],
                        ["8", Properties.Efts.NDR_Values_5],
                        ["9", Properties.Efts.NDR_Values_6],
                        ["10", Properties.Efts.NDR_Values_7],
                        ["11", Properties.Efts.NDR_Values_8],
                        ["12", Properties.Efts.NDR_Values_9],
                        ["13", Properties.Efts.NDR_Values_10],
                        ["14", Properties.Efts.NDR_Values_11],
                        ["15", Properties.Efts.NDR_Values_12],
                    ],
                };
            }
        }
    }
}
