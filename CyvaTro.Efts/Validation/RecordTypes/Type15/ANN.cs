/*
 * Describes how the ANN field of a palm record is checked. The constructor sets the field's
 * identity, localized name and description, then builds four column rules. Each column rule gets
 * this field as its parent, which ties the column back to it. The columns differ only in name,
 * character type and length bounds.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class ANN : FieldValidation
{
    public ANN() : base()
    {
        Field = "ANN";
        RecordType = RecordType.Palms;
        RecordNumber = 902;
        Name = prop.Type15_ANN_Name;
        Description = prop.Type15_ANN_Description;
        // Columns are added in GMT, NAV, OWN, PRO order, and each nested rule receives this
        // instance in its constructor.
        Columns = new ColumnValidationCollection
        {
            new GMT(this),
            new NAV(this),
            new OWN(this),
            new PRO(this)
        };
    }

    public class GMT : ColumnValidation
    {
        /// <summary>
        /// The cast gives the null second argument a definite type for overload resolution.
        /// </summary>
        public GMT(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "GMT";
            Name = prop.Type15_ANN_GMT_Name;
            CharType = "D";
            // Unlike its siblings, GMT passes a single value to MinMax instead of a pair.
            Length = new MinMax(15);
        }
    }

    public class NAV : ColumnValidation
    {
        public NAV(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "NAV";
            Name = prop.Type15_ANN_NAV_Name;
            CharType = "ANS";
            // The upper bound is null here and in PRO, while OWN caps its length at 64.
            Length = new MinMax(1, null);
        }
    }

    public class OWN : ColumnValidation
    {
        public OWN(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "OWN";
            Name = prop.Type15_ANN_OWN_Name;
            CharType = "ANS";
            Length = new MinMax(1, 64);
        }
    }

    public class PRO : ColumnValidation
    {
        public PRO(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "PRO";
            Name = prop.Type15_ANN_PRO_Name;
            CharType = "ANS";
            Length = new MinMax(1, null);
        }
    }
}
