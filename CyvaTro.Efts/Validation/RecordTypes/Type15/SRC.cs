/*
 * Declares field 4 of the Palms record as one column of character type "AN" whose length must be
 * between 9 and 20. That lower bound of 9 is the highest minimum among these Palms columns.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using CyvaTro.Efts.Validation.Properties;

public class SRC : FieldValidation
{
    public SRC()
    {
        Field = nameof(SRC);
        RecordType = RecordType.Palms;
        RecordNumber = 4;

        ColumnValidationCollection columns = [
            new Column(this) ];

        Columns = columns;
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent)
        {
            Column = nameof(SRC);
            Name = Efts.Type15_SRC_Name;
            CharType = "AN";
            Length = new MinMax(9, 20);
            Description = Efts.Type15_SRC_Description;
        }
    }
}
