/*
 * Basic validation profile whose TOT default is "STERLING". It has a transaction record and a
 * demographics record of twenty-five field validations, then Type 4 fingerprints, a signature, a
 * photograph, Type 14 fingerprints and palms. Of these six transaction types, only this one turns
 * CountFingers on. No occurrence limits are set, and SetOverrides changes only the TOT default.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.RecordTypes;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class Sterling : Serialization.Validation
{
    public Sterling() : base()
    {
        Description = "Sterling Basic Validation";
        WarnUnknownField = false;
        CountFingers = true;

        RecordTypeValidationCollection recordTypeValidations = new RecordTypeValidationCollection
        {
            this.AddTransaction()
        };

        recordTypeValidations.Add(new RecordTypeValidation(RecordType.Demographics)
        {
            FieldValidations = new FieldValidationDictionary(
            [
                new LEN(),
                new IDC(),
                new RET(),
                new OCA(),
                new SOC(),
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
                new RES(),
                new IMA(),
                new CRI(),
                new AMP(),
                new RPR()
            ])
        });

        // Records are appended in this order after demographics; the null and 0 arguments are
        // passed through to the helpers.
        recordTypeValidations.Add(this.AddFingerprintsType4(null));
        recordTypeValidations.Add(this.AddSignature(0));
        recordTypeValidations.Add(this.AddPhotograph());
        recordTypeValidations.Add(this.AddFingerprintsType14(null));
        recordTypeValidations.Add(this.AddPalms());

        RecordTypeValidations = recordTypeValidations;

        SetOverrides();
    }

    private void SetOverrides()
    {
        // TOT is reached through GetField<TOT>().FirstColumn rather than GetFirstColumn<TOT>(),
        // and only its Default is changed; VER, ORI, DAI, TCN and the domain columns get no
        // defaults here.
        GetField<TOT>().FirstColumn.Default = "STERLING";
    }
}
