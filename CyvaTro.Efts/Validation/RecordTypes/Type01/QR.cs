/*
 * Declares the rule for the Transaction field QR at record number 91. It holds one column that
 * sets only its tag, name and description.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;


namespace CyvaTro.Efts.Validation.RecordTypes.Type01
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;
    // Field "QR" Validator
    public class QR : FieldValidation
    {        
        /// <summary>
        /// QR uses a block-scoped namespace, unlike the other fields here. Neither the field nor
        /// its column sets Occurrences, CharType or Length.
        /// </summary>
        public QR()
        {
            Field = "QR";
            RecordType = RecordType.Transaction;
            RecordNumber = 91;
            
            ColumnValidationCollection columnValidations =
            [
                new Column(this),
            ];
            
            Columns = columnValidations;
        }
        
        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "QR";
                Name = Efts.Type01_QR_Name;
                Description = Efts.Type01_QR_Description;
            }
        }
    }
}
