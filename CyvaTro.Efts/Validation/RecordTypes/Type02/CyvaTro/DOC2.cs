/*
 * Declares the DOC2 field, record number 827, as one "ANS" column of length 1 to 100. Its required
 * value list holds thirteen supporting-document names.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class DOC2 : Serialization.FieldValidation
{
    public DOC2()
    {
        Field = "DOC2";
        RecordNumber = 827;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "DOC2";
            Name = Me.Type02_CyvaTro_DOC2_Name;
            CharType = "ANS";
            // The 100-character maximum leaves room above the longest listed name, the
            // 59-character tribal identification card entry. DOC1's bound, by contrast, equals its
            // longest entry exactly.
            Length = new Model.MinMax(1, 100);
            Description = Me.Type02_CyvaTro_DOC2_Description;
            // Required is true and both display flags are false, the same settings DOC1 uses.
            Values = new Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
            };
            // Entries are single-text arrays like DOC1's. The four citizenship and naturalization
            // certificates carry their form number in parentheses as part of the text, so that
            // suffix is part of each value.
            Values.AllowableValueCollection = [
                new( [
                    "State Government Issued Certificate of Birth",
                ]),
                new( [
                    "U.S. Tribal or Bureau of Indian Affairs Identification Card",
                ]),
                new( [
                    "Native American tribal document",
                ]),
                new( [
                    "Social Security Card",
                ]),
                new( [
                    "Court Order for Name Change/Gender Change/Adoption/Divorce",
                ]),
                new( [
                    "Marriage Certificate (Government Certificate Issued)",
                ]),
                new( [
                    "U.S. Government Issued Consular Report of Birth Abroad",
                ]),
                new( [
                    "Draft record",
                ]),
                new( [
                    "School ID with photograph",
                ]),
                new( [
                    "Certificate of Citizenship (N-560)",
                ]),
                new( [
                    "Replacement Certificate of Citizenship (N-561)",
                ]),
                new( [
                    "Certificate of Naturalization (N-550)",
                ]),
                new( [
                    "Replacement Certificate of Naturalization (N-570)",
                ]),
            ];
        }
    }
}
