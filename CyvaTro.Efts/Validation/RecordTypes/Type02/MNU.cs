/*
 * Defines field MNU with an Occurrences setting of (0, 4, false), the only field in this group
 * that sets Occurrences. Its one ANS column lists a hyphen in SpecialChars, sets UpperCase and
 * runs a MiscellaneousNumber rule. Its Values list carries sixteen two-letter keys with
 * descriptive text and is not required.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Rules;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class MNU : FieldValidation
    {
        public MNU()
        {
            Field = "MNU";
            RecordNumber = 17;
            Occurrences = new(0, 4, false);
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "MNU";
                Name = Properties.Efts.MNU_Name;
                CharType = "ANS";
                // SpecialChars holds only a hyphen, a narrower set than NAM and OCP list.
                SpecialChars = "-";
                UpperCase = true;
                Length = new(4, 15, false);
                Description = Properties.Efts.MNU_Description;
                Rules =
                [
                    new MiscellaneousNumber(this),
                ];
                // Required is false, and neither Sorted nor ShowKeyValue is set, unlike MIL, NAM,
                // NDR and PHT, which set both to false.
                Values = new()
                {
                    Required = false,
                    AllowableValueCollection =
                    [
                        ["AF", "Air Force Number"],
                        ["AR", "Alien Registration/Immigration/Green Card Number"],
                        ["AS", "Army/National Guard Serial Number"],
                        ["BF", "Bureau Fugitive Index Number"],
                        ["CI", "Canadian Social Insurance Number"],
                        ["CG", "Coast Guard Serial Number"],
                        ["IO", "Identification Order Number"],
                        ["MC", "Marine Corps Serial Number"],
                        ["MD", "Mariners Document or Identification Number"],
                        ["MP", "MITANIA Identification or Fingerprint Section Number"],
                        ["NA", "National Agency Case Number"],
                        ["NS", "Navy Serial Number"],
                        ["PP", "Passport Number"],
                        ["PS", "Port Security Card Number"],
                        ["SS", "Selective Service Number"],
                        ["VA", "Veterans Administration Claim Number"]
                    ],
                };
            }
        }
    }
}
