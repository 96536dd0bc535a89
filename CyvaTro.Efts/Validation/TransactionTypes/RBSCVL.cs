/*
 * Validation for the "RBSCVL" transaction. It has a transaction record and a demographics record
 * with twenty field validations, followed by Type 4 fingerprints, a signature and Type 14
 * fingerprints from the extension helpers. CountFingers stays false even though fingerprint
 * records are accepted. Thirteen of the twenty demographic fields get occurrence limits, and the
 * defaults match RBSCRM apart from TOT.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;
using System;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBSCVL : Serialization.Validation
{
    public RBSCVL() : base()
    {
        Description = "Rap Back Subsequent Subscription Request - Criminal";
        WarnUnknownField = false;
        CountFingers = false;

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
                new ATN(),
                new SCO(),
                new FBI(),
                new NAM(),
                new DOB(),
                new DPR(),
                new CRI(),
                new AMP(),
                new RBXD(),
                new RBR(),
                new EVI(),
                new RBT(),
                new RBNF(),
                new RBOO(),
                new RBUD(),
                new RBC(),
                new RBATN(),
                new RBST()
            ])
        });

        // Records are appended in call order after demographics; the fingerprint helpers receive
        // null and AddSignature receives 0, and whatever those arguments select is decided inside
        // the helpers.
        recordTypeValidations.Add(this.AddFingerprintsType4(null));
        recordTypeValidations.Add(this.AddSignature(0));
        recordTypeValidations.Add(this.AddFingerprintsType14(null));

        RecordTypeValidations = recordTypeValidations;

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Every field listed gets either the single limit 1 or a range from 0 with allowZero
        // false, where the top is 9 for SCO and RBR, 3 for CRI, 13 for AMP, 10 for RBUD and 40 for
        // RBT.
        GetField<SCO>().Occurrences = new(0, 9, allowZero: false);
        GetField<FBI>().Occurrences = new(1);
        GetField<NAM>().Occurrences = new(1);
        GetField<DOB>().Occurrences = new(1);
        GetField<CRI>().Occurrences = new(0, 3, allowZero: false);
        GetField<AMP>().Occurrences = new(0, 13, allowZero: false);
        GetField<RBXD>().Occurrences = new(1);
        GetField<RBR>().Occurrences = new(0, 9, allowZero: false);
        GetField<EVI>().Occurrences = new(1);
        GetField<RBT>().Occurrences = new(0, 40, allowZero: false);
        GetField<RBNF>().Occurrences = new(1);
        GetField<RBUD>().Occurrences = new(0, 10, allowZero: false);
        GetField<RBC>().Occurrences = new(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBSCVL";
        GetFirstColumn<ORI>().Default = "USINQ019Z";
        GetFirstColumn<DAI>().Default = "WVIAFIS0Z";
        // A new Guid per instance, not per transaction validated with it.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();

        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
