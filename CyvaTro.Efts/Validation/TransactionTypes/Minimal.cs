/*
 * Declares a small validation profile with only the transaction, demographics and signature record
 * validations, each taken from a shared extension helper, and occurrence limits set just for LEN
 * and IDC; unlike the other profiles here, it sets no Type-1 defaults.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type02;

namespace CyvaTro.Efts.Validation.TransactionTypes
{
    public class Minimal : Serialization.Validation
    {
        public Minimal()
        {
            Description = "Minimal Validation";
            WarnUnknownField = false;
            CountFingers = true;

            RecordTypeValidations = new RecordTypeValidationCollection
            {
                this.AddTransaction(),
                this.AddDemographics(),
                this.AddSignature()
            };

            SetOccurrences();
        }

        private void SetOccurrences()
        {
            GetField<LEN>().Occurrences = new MinMax(1);
            GetField<IDC>().Occurrences = new MinMax(1);
        }
    }
}
