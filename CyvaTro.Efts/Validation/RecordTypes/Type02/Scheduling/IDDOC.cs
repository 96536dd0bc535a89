namespace CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling
{
    /// <summary>
    /// One field holding seven ID-document columns. Every column except NUM sets Mandatory to
    /// false; NUM keeps the base default.
    /// </summary>
    public class IDDOC : Serialization.FieldValidation
    {

        public IDDOC() : base()
        {
            Field = "IDDOC";
            RecordNumber = 485;
            // Name and Description are set on the field itself here, while the single-column
            // fields set them only on their column.
            Name = Properties.Efts.IDDOC_Name;
            Description = Properties.Efts.IDDOC_Description;
            Columns = new()
            {
                new CNT(this),
                new EXP(this),
                new ISS(this),
                new NUM(this),
                new STA(this),
                new TYP(this),
                new DES(this),
            };
        }

        /// <summary>
        /// Country that issued ID.
        /// </summary>
        public new class CNT : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public CNT(Serialization.FieldValidation parent) : base(parent)
            {
                // No CharType is set, so the base default applies. STA does the same.
                Column = "CNT";
                Name = Properties.Efts.IDDOC_CNT_Name;
                Mandatory = false;
                Length = new(min: 1, max: 50);
            }
        }

        public new class EXP : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public EXP(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "EXP";
                Name = Properties.Efts.IDDOC_EXP_Name;
                CharType = "ANS";
                Mandatory = false;
                Length = new(min: 1, max: 50);
            }
        }

        public new class ISS : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public ISS(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "ISS";
                Name = Properties.Efts.IDDOC_ISS_Name;
                CharType = "ANS";
                Mandatory = false;
                Length = new(min: 1, max: 50);
            }
        }

        /// <summary>
        /// Number listed on the ID.
        /// </summary>
        public new class NUM : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public NUM(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "NUM";
                Name = Properties.Efts.IDDOC_NUM_Name;
                CharType = "ANS";
                // Capped at 25 characters, shorter than the 50 allowed by the other columns.
                Length = new(min: 1, max: 25);
            }
        }

        /// <summary>
        /// State issuing ID.
        /// </summary>
        public new class STA : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public STA(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "STA";
                Name = Properties.Efts.IDDOC_STA_Name;
                Mandatory = false;
                Length = new(min: 1, max: 50);
            }
        }

        /// <summary>
        /// Type of ID presented, typically Passport or State ID.
        /// </summary>
        public new class TYP : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public TYP(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "TYP";
                Name = Properties.Efts.IDDOC_TYP_Name;
                CharType = "ANS";
                Length = new(min: 1, max: 50);
                
                Mandatory = false;
                Name = Properties.Efts.IDDOC_TYP_Description;
            }
        }

        public new class DES : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public DES(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "DES";
                Name = Properties.Efts.IDDOC_DES_Name;
                Mandatory = false;
                // DES starts hidden and optional. When the first TYP value equals "OT", it becomes
                // both visible and mandatory.
                MandatoryIf = () => EftsFile.GetColumn<TYP>(0) == "OT";
                CharType = "ANS";
                // Starts hidden; only VisibleIf below reveals it.
                Visibility = false;
                // Keep this condition identical to MandatoryIf, or DES could be required while it
                // is hidden.
                VisibleIf = () => EftsFile.GetColumn<TYP>(0) == "OT";
                Length = new(min: 1, max: 50);
                Description = Properties.Efts.IDDOC_DES_Description;
            }
        }
    }
}
