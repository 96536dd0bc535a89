/*
 * Declares field HAI as one FieldValidation holding a single column whose name, description and
 * values come from HairColors and HAI_Values rather than per-field resource entries.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class HAI : FieldValidation
    {
        public HAI()
        {
            Field = "HAI";
            RecordNumber = 32;
            Columns = 
            [
                new Column(this),
            ];
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "HAI";
                Name = HairColors.Name;
                Length = new(3);
                Description = HairColors.Description;
                // HAI_Values supplies the accepted entries, and no CharType is set, unlike most
                // sibling columns.
                Values = new HAI_Values();
            }
        }
    }
}
