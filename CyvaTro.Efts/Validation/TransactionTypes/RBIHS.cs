/*
 * Declares the profile described as "Rap Back Identity History Summary Request". It has only
 * transaction and demographics record validations and a reduced Type-2 list of eight fields,
 * including RBNI and RBSI, which the other profiles here do not list. It sets limits for five of
 * those fields and uses the same Type-1 defaults as FAUF and NFUF apart from TOT.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type02;

namespace CyvaTro.Efts.Validation.TransactionTypes
{
    public class RBIHS : Serialization.Validation
    {
        public RBIHS()
        {
            Description = "Rap Back Identity History Summary Request";
            WarnUnknownField = false;
            // CountFingers is false, and no fingerprint record validation is added below.
            CountFingers = false;

            RecordTypeValidations = new RecordTypeValidationCollection
            {
                this.AddTransaction(),
                new RecordTypeValidation(RecordType.Demographics)
                {
                    FieldValidations = new FieldValidationDictionary(
                    [
                        new LEN(),
                        new IDC(),
                        new ATN(),
                        new SCO(),
                        new FBI(),
                        new CRI(),
                        new RBNI(),
                        new RBSI()
                    ])
                }
            };

            SetOccurrences();
            SetDefaults();
        }

        private void SetOccurrences()
        {
            GetField<SCO>().Occurrences = new MinMax(0, 9);
            // FBI takes the one-argument form here, while FAUF and NFUF give it (0, 5); LEN, IDC
            // and ATN get no limit from this method.
            GetField<FBI>().Occurrences = new MinMax(1);
            GetField<CRI>().Occurrences = new MinMax(0, 3);
            GetField<RBNI>().Occurrences = new MinMax(1, 10);
            GetField<RBSI>().Occurrences = new MinMax(1);
        }
        
        private void SetDefaults()
        {
            GetFirstColumn<RecordTypes.Type01.VER>().Default = "0500";
            GetFirstColumn<RecordTypes.Type01.TOT>().Default = "RBIHS";
            GetFirstColumn<RecordTypes.Type01.ORI>().Default = "USINQ019Z";
            GetFirstColumn<RecordTypes.Type01.DAI>().Default = "WVIAFIS0Z";
            GetFirstColumn<RecordTypes.Type01.TCN>().Default = Guid.NewGuid().ToString();
            GetColumn<RecordTypes.Type01.DOM.NAM>().Default = "NORAM";
            GetColumn<RecordTypes.Type01.DOM.VER>().Default = "EBTS 10.0";
        }
    }
}
