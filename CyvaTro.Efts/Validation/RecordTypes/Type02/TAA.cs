/*
 * Declares field 87 as one column whose only allowable value is Y, labelled with the shared Yes
 * resource. Unlike SRF and TSR, Required is not set on its value list.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class TAA : Serialization.FieldValidation
    {
        public TAA() : base()
        {
            Field = "TAA";
            RecordNumber = 87;
            Columns = new Serialization.ColumnValidationCollection()
            {
                new Column(this)
            };
        }
        public new class Column : Serialization.ColumnValidation
        {
            public Column(Serialization.FieldValidation parent) : base(parent)
            {
                Column = "TAA";
                Name = Properties.Efts.TAA_Name;
                Description = Properties.Efts.TAA_Description;

                Values = new Serialization.AllowableValues()
                {
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new Serialization.AllowableValueCollection()
                    {
                        new Serialization.AllowableValueLine("Y", global::CyvaTro.Efts.Properties.Resources.Yes),
                    }
                };
            }
        }
    }
}
