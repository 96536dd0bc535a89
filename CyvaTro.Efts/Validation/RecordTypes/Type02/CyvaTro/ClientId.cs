/*
 * Declares the ClientId field, record number 803, as one "ANS" column of length 1 to 36 that also
 * lists "-" in SpecialChars.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class ClientId : FieldValidation
{
    public ClientId()
    {
        Field = "ClientId";
        RecordNumber = 803;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "ClientId";
            Name = Me.Type02_CyvaTro_ClientId_Name;
            CharType = "ANS";
            // The hyphen is the only character named here. ApplicantId shares the same type and
            // length but sets no SpecialChars.
            SpecialChars = "-";
            Length = new MinMax(1, 36);
            Description = Me.Type02_CyvaTro_ClientId_Description;
        }
    }
}
