/*
 * Declares the OfficialSig field, record number 805, as a single "AN" column with a lower length
 * bound of 1.
 */
using CyvaTro.Efts.Model;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class OfficialSig : Serialization.FieldValidation
{
    public OfficialSig()
    {
        Field = "OfficialSig";
        RecordNumber = 805;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "OfficialSig";
            Name = Me.Type02_CyvaTro_OfficialSig_Name;
            CharType = "AN";
            // The upper bound is passed as null, the only null bound among these fields. The
            // others that set Length give a number, and ApostillePrice uses the one-argument form.
            Length = new MinMax(1, null);
            Description = Me.Type02_CyvaTro_OfficialSig_Description;
        }
    }
}
