/*
 * Declares the ApplicantId field, record number 808, as one "ANS" column bounded by MinMax(1, 36).
 * It carries no allowable-value list and no extra rules.
 */
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class ApplicantId : Serialization.FieldValidation
{
    public ApplicantId()
    {
        Field = "ApplicantId";
        RecordNumber = 808;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "ApplicantId";
            Name = Me.Type02_CyvaTro_ApplicantId_Name;
            CharType = "ANS";
            // ClientId uses the same 1 to 36 bounds, but it also lists "-" in SpecialChars.
            Length = new Model.MinMax(1, 36);
            Description = Me.Type02_CyvaTro_ApplicantId_Description;
        }
    }
}
