/*
 * Defines field NAM as one column of character type AS, with comma, hyphen and space in
 * SpecialChars, a Length built from 3 and 50, a FullName rule and an optional list of four
 * placeholder names.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;
using CyvaTro.Efts.Validation.Rules;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class NAM : FieldValidation
    {
        public NAM()
        {
            Field = "NAM";
            RecordNumber = 18;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "NAM";
                Name = Properties.Efts.NAM_Name;
                Description = Properties.Efts.NAM_Description;
                CharType = "AS";
                // Each placeholder value below uses only letters plus characters from this set.
                SpecialChars = ",- ";
                Length = new(3, 50, false);
                Rules =
                [
                    new FullName(this),
                ];
                // Required is false here, where MIL, NDR and PHT set it true.
                Values = new()
                {
                    Required = false,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection =
                    [
                        ["UNKNOWN AMNESIA,XX", Properties.Efts.NAM_Values_Amnesia],
                        ["UNKNOWN DECEASED, XX", Properties.Efts.NAM_Values_Unknown],
                        ["DOE, JANE", Properties.Efts.NAM_Values_Female],
                        ["DOE, JOHN", Properties.Efts.NAM_Values_Male],
                    ],
                };
            }
        }
    }
}
