/*
 * Defines the ASC field check for palm records as two numeric columns, ACN and ASP. Both are
 * attached to this field through their constructors, and the field carries the localized name and
 * description.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class ASC : FieldValidation
{
    public ASC() : base()
    {
        Field = "ASC";
        RecordType = RecordType.Palms;
        RecordNumber = 995;
        Name = prop.Type15_ASC_Name;
        Description = prop.Type15_ASC_Description;
        Columns = new ColumnValidationCollection
        {
            new ACN(this),
            new ASP(this)
        };
    }

    public class ACN : ColumnValidation
    {
        public ACN(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "ACN";
            Name = prop.Type15_ASC_ACN_Name;
            CharType = "N";
            // ACN accepts one to three characters of type N, while ASP below allows at most two,
            // so a value like 123 fits here but not in ASP.
            Length = new MinMax(1, 3);
        }
    }

    public class ASP : ColumnValidation
    {
        public ASP(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "ASP";
            Name = prop.Type15_ASC_ASP_Name;
            CharType = "N";
            Length = new MinMax(1, 2);
        }
    }
}
