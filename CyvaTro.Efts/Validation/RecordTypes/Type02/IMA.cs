/*
 * Defines field IMA as a composite of three ANS columns, MAK, MODL and SERNO, each a nested
 * ColumnValidation that receives the IMA instance as its parent. Unlike the single-column fields
 * here, IMA sets its own field-level Name and Description, separate from the text each column
 * carries.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class IMA : FieldValidation
    {
        public IMA()
        {
            Field = "IMA";
            RecordNumber = 67;
            Name = Properties.Efts.IMA_Name;
            Description = Properties.Efts.IMA_Description;
            Columns =
            [
                new MAK(this),
                new MODL(this),
                new SERNO(this),
            ];
        }

        public class MAK : ColumnValidation
        {
            public MAK(FieldValidation parent) : base(parent)
            {
                Column = "MAK";
                Name = Properties.Efts.IMA_MAK_Name;
                CharType = "ANS";
                Length = new(1, 25, false);
                Description = Properties.Efts.IMA_MAK_Description;
            }
        }

        public class MODL : ColumnValidation
        {
            public MODL(FieldValidation parent) : base(parent)
            {
                Column = "MODL";
                Name = Properties.Efts.IMA_MODL_Name;
                CharType = "ANS";
                Length = new(1, 25, false);
                Description = Properties.Efts.IMA_MODL_Description;
            }
        }

        public class SERNO : ColumnValidation
        {
            public SERNO(FieldValidation parent) : base(parent)
            {
                Column = "SERNO";
                Name = Properties.Efts.IMA_SERNO_Name;
                CharType = "ANS";
                // SERNO is given a larger upper value (50) in its Length than MAK and MODL (25).
                Length = new(1, 50, false);
                Description = Properties.Efts.IMA_SERNO_Description;
            }
        }
    }
}
