/*
 * Declares the four-column BIE field. The constructor creates BSI, IMT, POS and SMT validators in
 * that order, and each one is linked back to this field through its base constructor. The columns
 * differ in the type code and length range they set, and POS sets neither.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class BIE : FieldValidation
    {
        #region Constructors

        public BIE()
        {
            this.Field = "BIE";
            this.RecordNumber = 2061;
            this.Name = Props.Efts.BIE_Name;
            this.Description = Props.Efts.BIE_Description;
            this.Columns = [
                new BIE.BSI(this),
                new BIE.IMT(this),
                new BIE.POS(this),
                new BIE.SMT(this),
            ];
        }

        #endregion

        #region Nested types

        public class BSI : ColumnValidation
        {
            public BSI(FieldValidation parent) : base(parent)
            {
                this.Column = "BSI";
                this.Name = Props.Efts.BIE_BSI_Name;
                this.CharType = "N";
                // BSI takes 4 to 24 characters, the same range EVI uses.
                this.Length = new MinMax(4, 24);
            }
        }

        public class IMT : ColumnValidation
        {
            public IMT(FieldValidation parent) : base(parent)
            {
                this.Column = "IMT";
                this.Name = Props.Efts.BIE_IMT_Name;
                this.CharType = "N";
                // IMT allows 1 or 2 characters, the same range as BIA.
                this.Length = new MinMax(1, 2);
            }
        }

        public class POS : ColumnValidation
        {
            public POS(FieldValidation parent) : base(parent)
            {
                this.Column = "POS";
                // POS sets only its code and name; CharType, Length and Values are not assigned,
                // so they keep the base class values.
                this.Name = Props.Efts.BIE_POS_Name;
            }
        }

        public class SMT : ColumnValidation
        {
            public SMT(FieldValidation parent) : base(parent)
            {
                this.Column = "SMT";
                this.Name = Props.Efts.BIE_SMT_Name;
                // SMT uses the AS type code with 3 to 10 characters and, unlike the NAM column in
                // CAN, sets no SpecialChars.
                this.CharType = "AS";
                this.Length = new MinMax(3, 10);
            }
        }

        #endregion
    }
}
