/*
 * Declares the DOC1 field, record number 826, as one "ANS" column of length 1 to 66. Its required
 * value list holds eleven identity-document names.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class DOC1 : Serialization.FieldValidation
{
    public DOC1()
    {
        Field = "DOC1";
        RecordNumber = 826;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "DOC1";
            Name = Me.Type02_CyvaTro_DOC1_Name;
            CharType = "ANS";
            // The maximum of 66 equals the length of the longest listed name, "Federal, state, or
            // local government agency ID card with photograph". An entry made longer than that
            // would exceed this bound, so the two must change together.
            Length = new Model.MinMax(1, 66);
            Description = Me.Type02_CyvaTro_DOC1_Description;
            Values = new Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
            };
            // Each entry is a one-element array holding only the full document name. This differs
            // from the key and display-text pairs in ApostillePriority, Archive and Collector:
            // there is no separate short key, and the punctuation inside the names, such as
            // apostrophes, parentheses and the trailing asterisk, is part of each value and counts
            // toward its length.
            Values.AllowableValueCollection = [
                new([
                    "State-issued driver's license",
                ]),
                new([
                    "U.S. Passport or U.S. Passport Card",
                ]),
                new([
                    "Federal Government Personal Identity Verification Card (PIV)",
                ]),
                new([
                    "Uniformed Services Identification Card",
                ]),
                new([
                    "Department of Defense Common Access Card",
                ]),
                new([
                    "Foreign Passport with Appropriate Immigration Document(s)*",
                ]),
                new([
                    "USCIS - Permanent Resident Card (I-551)",
                ]),
                new([
                    "USCIS - Employment Authorization Card (I-766)",
                ]),
                new([
                    "Federal, state, or local government agency ID card with photograph",
                ]),
                new([
                    "U.S. Coast Guard Merchant Mariner Card",
                ]),
                new([
                    "Canadian driver's license",
                ]),
            ];
        }
    }
}
