/*
 * Declares field 16 as one nine-character column of type N, shown through a dashed mask. The
 * column also runs the SocialSecurity rule.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class SOC : Serialization.FieldValidation
    {
        public SOC() : base()
        {
            Field = "SOC";
            RecordNumber = 16;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }

        public new class Column : Serialization.ColumnValidation
        {
            /// <param name="parent">Parent object within which this column exists</param>
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "SOC";
                Name = Properties.Efts.SOC_Name;
                // The mask has nine digit slots and two hyphens, so it matches the Length of 9 set
                // below.
                Mask = "000-00-0000";
                CharType = "N";
                Length = new(9);
                Description = Properties.Efts.SOC_Description;

                // The rule is built with this column, so the rule can read the column it checks.
                Rules = [new Rules.SocialSecurity(this)];
            }
        }
    }
}
