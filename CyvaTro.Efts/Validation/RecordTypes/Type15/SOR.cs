/*
 * Declares field 997 of the Palms record as two columns, SRN then RSP. The field's Name and
 * Description are set on the field itself.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SOR : FieldValidation
{
    public SOR()
    {
        Field = nameof(SOR);
        RecordType = RecordType.Palms;
        RecordNumber = 997;
        Name = Efts.Type15_SOR_Name;
        Description = Efts.Type15_SOR_Description;

        // SRN is held first even though RSP is declared first below. SRN allows 1 to 3 characters
        // and RSP 1 to 2, and both have character type "N".
        ColumnValidationCollection columns = [
            new SRN(this),
            new RSP(this)];

        Columns = columns;
    }

    public class RSP : ColumnValidation
    {
        public RSP(FieldValidation parent) : base(parent)
        {
            Column = nameof(RSP);
            Name = Efts.Type15_SOR_RSP_Name;
            CharType = "N";
            Length = new MinMax(1, 2);
        }
    }

    public class SRN : ColumnValidation
    {
        public SRN(FieldValidation parent) : base(parent)
        {
            Column = nameof(SRN);
            Name = Efts.Type15_SOR_SRN_Name;
            CharType = "N";
            Length = new MinMax(1, 3);
        }
    }
}
