/*
 * Declares the validation profile described as "Federal Applicant". The constructor builds the
 * record type validations and spells out each Type-2 field it allows, then narrows field
 * occurrence limits and fills Type-1 default values. Both helper calls run only after
 * RecordTypeValidations is assigned, and they act on the field objects created there. NFUF
 * declares the same record types, field list and limits; only Description and the TOT default
 * differ.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type02;

namespace CyvaTro.Efts.Validation.TransactionTypes
{
    public class FAUF : Serialization.Validation
    {
        public FAUF()
        {
            Description = "Federal Applicant";
            WarnUnknownField = false;
            // CountFingers is true here, as in NFUF and Minimal; only RBIHS sets it false.
            CountFingers = true;

            // The Type-2 (Demographics) validation is built inline rather than through
            // AddDemographics, as Minimal does, so its field list is exactly the 44 entries below;
            // the other record types come from the shared extension helpers.
            RecordTypeValidations = new RecordTypeValidationCollection
            {
                this.AddTransaction(),
                new RecordTypeValidation(RecordType.Demographics)
                {
                    FieldValidations = new FieldValidationDictionary(
                    [
                        new LEN(),
                        new IDC(),
                        new RET(),
                        new ATN(),
                        new SCO(),
                        new OCA(),
                        new FBI(),
                        new SID(),
                        new SOC(),
                        new MNU(),
                        new NAM(),
                        new AKA(),
                        new POB(),
                        new CTZ(),
                        new DOB(),
                        new SEX(),
                        new RAC(),
                        new SMT(),
                        new HGT(),
                        new WGT(),
                        new EYE(),
                        new HAI(),
                        new RFP(),
                        new DPR(),
                        new EAD(),
                        new OCP(),
                        new RES(),
                        new TSR(),
                        new IMA(),
                        new RAP(),
                        new CRI(),
                        new AMP(),
                        new RPR(),
                        new NDR(),
                        new RBXD(),
                        new RBR(),
                        new ESI(),
                        new RBT(),
                        new RBNF(),
                        new RBOO(),
                        new RBUD(),
                        new RBC(),
                        new RBATN(),
                        new RBST()
                    ])
                },
                this.AddFingerprintsType4(),
                this.AddSignature(),
                this.AddFingerprintsType14(),
                this.AddPalms()
            };

            SetOccurrences();
            SetOverrides();
        }

        /// <summary>
        /// Overrides Occurrences on the listed Type-2 fields only; fields in the list that are not
        /// touched here, such as ATN, OCA or RBST, keep whatever their own classes set.
        /// </summary>
        private void SetOccurrences()
        {
            GetField<LEN>().Occurrences = new MinMax(1);
            GetField<IDC>().Occurrences = new MinMax(1);
            GetField<RET>().Occurrences = new MinMax(1);
            // Every two-argument pair in this method starts at 0 except DOB (1, 5) and CRI (1, 3).
            GetField<SCO>().Occurrences = new MinMax(0, 9);
            GetField<FBI>().Occurrences = new MinMax(0, 5);
            GetField<SOC>().Occurrences = new MinMax(0, 4);
            GetField<NAM>().Occurrences = new MinMax(1);
            GetField<AKA>().Occurrences = new MinMax(0, 10);
            GetField<POB>().Occurrences = new MinMax(1);
            GetField<CTZ>().Occurrences = new MinMax(0, 10);
            GetField<DOB>().Occurrences = new MinMax(1, 5);
            GetField<SEX>().Occurrences = new MinMax(1);
            GetField<RAC>().Occurrences = new MinMax(1);
            GetField<SMT>().Occurrences = new MinMax(0, 10);
            GetField<HGT>().Occurrences = new MinMax(1);
            GetField<WGT>().Occurrences = new MinMax(1);
            GetField<EYE>().Occurrences = new MinMax(1);
            GetField<HAI>().Occurrences = new MinMax(1);
            GetField<RFP>().Occurrences = new MinMax(1);
            GetField<DPR>().Occurrences = new MinMax(1);
            // CRI gets (1, 3) here, whereas RBIHS uses (0, 3) for the same field.
            GetField<CRI>().Occurrences = new MinMax(1, 3);
            GetField<AMP>().Occurrences = new MinMax(0, 13);
            GetField<NDR>().Occurrences = new MinMax(0, 10);
            GetField<RBR>().Occurrences = new MinMax(0, 9);
            // RBT has the widest range in this profile, (0, 40).
            GetField<RBT>().Occurrences = new MinMax(0, 40);
            GetField<RBUD>().Occurrences = new MinMax(0, 10);    
        }

        /// <summary>
        /// Sets Type-1 default values; the same seven assignments appear in NFUF and in RBIHS's
        /// SetDefaults, differing only in the TOT string, which matches each class name.
        /// </summary>
        private void SetOverrides()
        {
            GetFirstColumn<RecordTypes.Type01.VER>().Default = "0500";
            GetFirstColumn<RecordTypes.Type01.TOT>().Default = "FAUF";
            GetFirstColumn<RecordTypes.Type01.ORI>().Default = "USINQ019Z";
            GetFirstColumn<RecordTypes.Type01.DAI>().Default = "WVIAFIS0Z";
            // Guid.NewGuid runs once per constructor call, so each FAUF instance gets its own TCN
            // default, a 36-character hyphenated GUID string, and that value stays fixed for the
            // life of the instance.
            GetFirstColumn<RecordTypes.Type01.TCN>().Default = Guid.NewGuid().ToString();
            // DOM.NAM and DOM.VER are nested field types reached through GetColumn rather than
            // GetFirstColumn.
            GetColumn<RecordTypes.Type01.DOM.NAM>().Default = "NORAM";
            GetColumn<RecordTypes.Type01.DOM.VER>().Default = "EBTS 10.0";
        }
    }
}
