/*
 * Declares the CAN field as a pair of columns, FNU then NAM, each bound to this field as parent
 * and given its own type code and length range.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class CAN : FieldValidation
    {
        #region Constructors

        public CAN()
        {
            this.Field = "CAN";
            this.RecordNumber = 64;
            this.Name = Props.Efts.CAN_Name;
            this.Description = Props.Efts.CAN_Description;
            this.Columns = [
                new CAN.FNU(this),
                new CAN.NAM(this),
            ];
        }

        #endregion

        #region Nested types

        public class FNU : ColumnValidation
        {
            public FNU(FieldValidation parent) : base(parent)
            {
                this.Column = "FNU";
                this.Name = Props.Efts.CAN_FNU_Name;
                this.CharType = "AN";
                // FNU allows 1 to 9 characters, the same bounds as CRI and FBI, but it does not
                // set the UpperCase flag those two set.
                this.Length = new MinMax(1, 9);
            }
        }

        public class NAM : ColumnValidation
        {
            public NAM(FieldValidation parent) : base(parent)
            {
                this.Column = "NAM";
                this.Name = Props.Efts.CAN_NAM_Name;
                this.CharType = "AS";
                // The set holds three characters: comma, hyphen and space.
                this.SpecialChars = ",- ";
                this.Length = new MinMax(3, 30);
            }
        }

        #endregion
    }
}
