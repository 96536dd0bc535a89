/*
 * Sets up validation for the "RBSCRM" transaction: a transaction record plus a demographics record
 * with nineteen field validations, and no fingerprint, signature or image records. CountFingers is
 * off and unknown fields raise no warning. Occurrence limits go on five demographic fields, and
 * defaults go on the transaction and domain columns. Both helpers run after RecordTypeValidations
 * is assigned, since they look up fields by type in those records.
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

public class RBSCRM : Serialization.Validation
{
    public RBSCRM() : base()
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
                new OCA(),
                new FBI(),
                new NAM(),
                new DOB(),
                new RAP(),
                new CRI(),
                new RBXD(),
                new RBR(),
                new RBT(),
                new RBNF(),
                new RBOO(),
                new RBUD(),
                new RBC(),
                new RBDI(),
                new RBATN()
            ])
        });

        RecordTypeValidations = recordTypeValidations;

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // DOB, RBNF and RBC take the single-argument limit 1, while CRI and RBT take 0-to-3 and
        // 0-to-40 ranges with allowZero false.
        GetField<DOB>().Occurrences = new(1);
        GetField<CRI>().Occurrences = new(0, 3, allowZero: false);
        GetField<RBT>().Occurrences = new(0, 40, allowZero: false);
        GetField<RBNF>().Occurrences = new(1);
        GetField<RBC>().Occurrences = new(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBSCRM";
        // ORI and DAI are the reverse of the pair used by the response types RBRPTR, RBSR and SRE.
        GetFirstColumn<ORI>().Default = "USINQ019Z";
        GetFirstColumn<DAI>().Default = "WVIAFIS0Z";
        // Evaluated once per instance, so every transaction defaulted through the same RBSCRM
        // object gets the same TCN.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();

        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
