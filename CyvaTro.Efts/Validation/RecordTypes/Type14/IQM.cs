/*
 * Holds the rule for Type 14 field number 22. It is the only field here whose column list holds
 * two columns, FGN and QSC, and the only one that also sets its own Name and Description at field
 * level. FGN takes a finger code from a fixed table, and QSC is a numeric column with no list.
 * Their order in Columns follows the order in which they are added.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for IQM field
/// </summary>
public class IQM : FieldValidation
{
    public IQM()
    {
        Field = nameof(IQM);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 22;
        Name = Properties.Efts.Type14_IQM_Name;
        Description = Properties.Efts.Type14_IQM_Description;
        Columns = new()
        {
            new FGN(this),
            new QSC(this),
        };
    }

    public class FGN : ColumnValidation
    {
        /// <summary>
        /// Both column constructors pass the owning IQM instance as parent, and that is how each
        /// column is tied to this field.
        /// </summary>
        public FGN(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(FGN);
            Name = Properties.Efts.Type14_IQM_FGN_Name;
            CharType = "N";
            Length = new(1, 2);
            Description = Properties.Efts.Type14_IQM_FGN_Description;
            // The FGN table covers codes 01 to 14 and leaves out 00, 15 and 255, which the FGP
            // table accepts, so not every FGP code appears here.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new()
                    {
                        new("01", CyvaTro.Efts.Properties.FingerNames.RightThumb),
                        new("02", CyvaTro.Efts.Properties.FingerNames.RightIndex),
                        new("03", CyvaTro.Efts.Properties.FingerNames.RightMiddle),
                        new("04", CyvaTro.Efts.Properties.FingerNames.RightRing),
                        new("05", CyvaTro.Efts.Properties.FingerNames.RightLittle),
                        new("06", CyvaTro.Efts.Properties.FingerNames.LeftThumb),
                        new("07", CyvaTro.Efts.Properties.FingerNames.LeftIndex),
                        new("08", CyvaTro.Efts.Properties.FingerNames.LeftMiddle),
                        new("09", CyvaTro.Efts.Properties.FingerNames.LeftRing),
                        new("10", CyvaTro.Efts.Properties.FingerNames.LeftLittle),
                        new("11", CyvaTro.Efts.Properties.FingerNames.PlainRightThumb),
                        new("12", CyvaTro.Efts.Properties.FingerNames.PlainLeftThumb),
                        new("13", CyvaTro.Efts.Properties.FingerNames.PlainRightFour),
                        new("14", CyvaTro.Efts.Properties.FingerNames.PlainLeftFour),
                    }
            };
        }
    }

    public class QSC : ColumnValidation
    {
        public QSC(FieldValidation parent) : base(parent, null)
        {
            Column = nameof(QSC);
            Name = Properties.Efts.Type14_IQM_QSC_Name;
            CharType = "N";
            Length = new(1, 2);
            // QSC has the same character class and Length arguments, 1 and 2, as FGN, but it has
            // no Values list.
            Description = Properties.Efts.Type14_IQM_QSC_Description;
        }
    }
}
