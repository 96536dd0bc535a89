/*
 * Declares field 21 of the Palms record, which may occur from 1 to 17 times. Each occurrence is
 * split into five columns: FRSP, LHC, RHC, TVC and BVC. Every column has character type "N" and
 * carries its own Name and Description.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SEG : FieldValidation
{
    public SEG()
    {
        Field = nameof(SEG);
        RecordType = RecordType.Palms;
        RecordNumber = 21;
        Name = Efts.Type15_SEG_Name;
        // Occurrences bounds how many times the whole field repeats, separately from the Length
        // each column sets.
        Occurrences = new MinMax(1, 17);
        Description = Efts.Type15_SEG_Description;

        // Column order comes from this list, not from the nested class declarations below, which
        // start with BVC.
        ColumnValidationCollection columns = [
            new FRSP(this),
            new LHC(this),
            new RHC(this),
            new TVC(this),
            new BVC(this)];

        Columns = columns;
    }

    public class BVC : ColumnValidation
    {
        public BVC(FieldValidation parent) : base(parent)
        {
            Column = nameof(BVC);
            Name = Efts.Type15_SEG_BVC_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SEG_BVC_Description;
        }
    }

    public class FRSP : ColumnValidation
    {
        public FRSP(FieldValidation parent) : base(parent)
        {
            Column = nameof(FRSP);
            Name = Efts.Type15_SEG_FRSP_Name;
            CharType = "N";
            // FRSP is the only column here given a single MinMax value, 2; LHC, RHC, TVC and BVC
            // each allow 1 to 5.
            Length = new MinMax(2);
            Description = Efts.Type15_SEG_FRSP_Description;
        }
    }

    public class LHC : ColumnValidation
    {
        public LHC(FieldValidation parent) : base(parent)
        {
            Column = nameof(LHC);
            Name = Efts.Type15_SEG_LHC_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SEG_LHC_Description;
        }
    }

    public class RHC : ColumnValidation
    {
        public RHC(FieldValidation parent) : base(parent)
        {
            Column = nameof(RHC);
            Name = Efts.Type15_SEG_RHC_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SEG_RHC_Description;
        }
    }

    public class TVC : ColumnValidation
    {
        public TVC(FieldValidation parent) : base(parent)
        {
            Column = nameof(TVC);
            Name = Efts.Type15_SEG_TVC_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
            Description = Efts.Type15_SEG_TVC_Description;
        }
    }
}
