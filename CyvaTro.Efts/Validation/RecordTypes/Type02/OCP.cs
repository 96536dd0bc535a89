/*
 * Defines field OCP as one ANS column with a Length built from 1 and 50 and a wider SpecialChars
 * set than any other field here.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class OCP : FieldValidation
    {
        public OCP()
        {
            Field = "OCP";
            RecordNumber = 40;
            Columns =
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "OCP";
                Name = Properties.Efts.OCP_Name;
                CharType = "ANS";
                // The set holds comma, space, period, slash, hyphen, both parentheses and hash.
                SpecialChars = ", ./-()#";
                Length = new(1, 50, false);
                Description = Properties.Efts.OCP_Description;
            }
        }
    }
}
