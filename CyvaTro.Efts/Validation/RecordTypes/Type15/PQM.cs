/*
 * Declares field 24 of the Palms record as four columns, each built with this field as its parent.
 * Only FRMP restricts its content to a fixed list of codes; QVU, QAV and QAP set only a character
 * type and a length. Unlike the single-column fields beside it, this field sets its own Name and
 * Description, and its columns set only a Name.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class PQM : FieldValidation
{
    public PQM()
    {
        Field = nameof(PQM);
        RecordType = RecordType.Palms;
        RecordNumber = 24;
        Name = Efts.Type15_PQM_Name;
        Description = Efts.Type15_PQM_Description;

        // The columns are held in this list's order, FRMP, QVU, QAV, QAP, not in the order the
        // nested classes are declared below.
        ColumnValidationCollection columns = [
            new FRMP(this),
            new QVU(this),
            new QAV(this),
            new QAP(this)];

        Columns = columns;
    }

    public class FRMP : ColumnValidation
    {
        public FRMP(FieldValidation parent) : base(parent)
        {
            Column = nameof(FRMP);
            Name = Efts.Type15_PQM_FRMP_Name;
            CharType = "N";
            // MinMax gets a single value, 2, here, while QVU and QAP pass a range; every code in
            // FRMP's list below is two characters long.
            Length = new MinMax(2);

            // Required is true. The codes run in ascending order: 20 to 34 each name a specific
            // palm area, while 35 to 38 and 81 to 86 all share FingerNames.Unknown. Numbers in the
            // gap, such as 39 or 80, are not in the list at all.
            Serialization.AllowableValues values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection{
                    new AllowableValueLine("20", FingerNames.UnknownPalm),
                    new AllowableValueLine("21", FingerNames.RightFullPalm),
                    new AllowableValueLine("22", FingerNames.RightWritersPalm),
                    new AllowableValueLine("23", FingerNames.LeftFullPalm),
                    new AllowableValueLine("24", FingerNames.LeftWritersPalm),
                    new AllowableValueLine("25", FingerNames.RightLowerPalm),
                    new AllowableValueLine("26", FingerNames.RightUpperPalm),
                    new AllowableValueLine("27", FingerNames.RightOtherPalm),
                    new AllowableValueLine("28", FingerNames.LeftOtherPalm),
                    new AllowableValueLine("29", FingerNames.RightInterdigital),
                    new AllowableValueLine("30", FingerNames.RightThenar),
                    new AllowableValueLine("31", FingerNames.RightHypothenar),
                    new AllowableValueLine("32", FingerNames.LeftInterdigital),
                    new AllowableValueLine("33", FingerNames.LeftThenar),
                    new AllowableValueLine("34", FingerNames.LeftHypothenar),
                    new AllowableValueLine("35", FingerNames.Unknown),
                    new AllowableValueLine("36", FingerNames.Unknown),
                    new AllowableValueLine("37", FingerNames.Unknown),
                    new AllowableValueLine("38", FingerNames.Unknown),
                    new AllowableValueLine("81", FingerNames.Unknown),
                    new AllowableValueLine("82", FingerNames.Unknown),
                    new AllowableValueLine("83", FingerNames.Unknown),
                    new AllowableValueLine("84", FingerNames.Unknown),
                    new AllowableValueLine("85", FingerNames.Unknown),
                    new AllowableValueLine("86", FingerNames.Unknown)
                }
            };

            Values = values;
        }
    }

    public class QAP : ColumnValidation
    {
        public QAP(FieldValidation parent) : base(parent)
        {
            Column = nameof(QAP);
            Name = Efts.Type15_PQM_QAP_Name;
            CharType = "N";
            Length = new MinMax(1, 5);
        }
    }

    public class QAV : ColumnValidation
    {
        public QAV(FieldValidation parent) : base(parent)
        {
            Column = nameof(QAV);
            Name = Efts.Type15_PQM_QAV_Name;
            CharType = "N";
            // QAV uses the same single-value MinMax form as FRMP, with 4, whereas QAP allows 1 to
            // 5 and QVU 1 to 3.
            Length = new MinMax(4);
        }
    }

    public class QVU : ColumnValidation
    {
        public QVU(FieldValidation parent) : base(parent)
        {
            Column = nameof(QVU);
            Name = Efts.Type15_PQM_QVU_Name;
            CharType = "N";
            Length = new MinMax(1, 3);
        }
    }
}
