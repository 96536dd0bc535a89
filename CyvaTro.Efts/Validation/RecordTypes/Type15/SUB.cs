/*
 * Declares field 46 of the Palms record as three columns in the order SSC, SBSC, SBCC, each
 * restricted to a short required list of codes. SSC takes letter codes and sets no CharType, while
 * SBSC and SBCC have character type "N" with numeric codes. None of the three sets a Length, so
 * the allowable lists are the only size constraint given here.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SUB : FieldValidation
{
    public SUB()
    {
        Field = nameof(SUB);
        RecordType = RecordType.Palms;
        RecordNumber = 46;
        Name = Efts.Type15_SUB_Name;
        Description = Efts.Type15_SUB_Description;

        // The columns are held in this list's order, which is the reverse of the order the nested
        // classes are declared in below.
        ColumnValidationCollection columns = [
            new SSC(this),
            new SBSC(this),
            new SBCC(this)];

        Columns = columns;
    }

    public class SBCC : ColumnValidation
    {
        public SBCC(FieldValidation parent) : base(parent)
        {
            Column = nameof(SBCC);
            Name = Efts.Type15_SUB_SBCC_Name;
            CharType = "N";

            // SBCC's codes start at "1", while the resource names end in _Values_0 and _Values_1.
            // So code "1" pairs with Values_0 and code "2" with Values_1, not with resources of
            // the same number.
            Serialization.AllowableValues values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection{
                    new AllowableValueLine("1", Efts.Type15_SUB_SBCC_Values_0),
                    new AllowableValueLine("2", Efts.Type15_SUB_SBCC_Values_1)
                }
            };

            Values = values;
        }
    }

    public class SBSC : ColumnValidation
    {
        public SBSC(FieldValidation parent) : base(parent)
        {
            Column = nameof(SBSC);
            Name = Efts.Type15_SUB_SBSC_Name;
            CharType = "N";

            // SBSC uses the same pairing as SBCC: code "1" takes Values_0 and code "2" takes
            // Values_1.
            Serialization.AllowableValues values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection{
                    new AllowableValueLine("1", Efts.Type15_SUB_SBSC_Values_0),
                    new AllowableValueLine("2", Efts.Type15_SUB_SBSC_Values_1)
                }
            };

            Values = values;
        }
    }

    public class SSC : ColumnValidation
    {
        public SSC(FieldValidation parent) : base(parent)
        {
            Column = nameof(SSC);
            Name = Efts.Type15_SUB_SSC_Name;

            // The letter codes "X", "A" and "D" pair in that order with Values_0, Values_1 and
            // Values_2. The list is written in that order, not alphabetically.
            Serialization.AllowableValues values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection{
                    new AllowableValueLine("X", Efts.Type15_SUB_SSC_Values_0),
                    new AllowableValueLine("A", Efts.Type15_SUB_SSC_Values_1),
                    new AllowableValueLine("D", Efts.Type15_SUB_SSC_Values_2)
                }
            };

            Values = values;
        }
    }
}
