/*
 * Validation for the "RBSR" response, made of a transaction record and a demographics record of
 * twenty-five field validations, with no image records and CountFingers off. It accepts the
 * request fields and adds MSG, ERS and the RBSI, RBTD and RBSD fields. The constructor assigns
 * RecordTypeValidations before SetOccurrences and SetDefaults, so both find their fields by type
 * in that list.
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

public class RBSR : Serialization.Validation
{
    public RBSR() : base()
    {
        Description = "Rap Back Subscription Response";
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
                new MSG(),
                new CRI(),
                new ERS(),
                new RBXD(),
                new RBR(),
                new EVI(),
                new RBT(),
                new RBSI(),
                new RBTD(),
                new RBSD(),
                new RBNF(),
                new RBOO(),
                new RBUD(),
                new RBC(),
                new RBDI(),
                new RBATN(),
                new RBST()
            ])
        });

        RecordTypeValidations = recordTypeValidations;

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only seven of the twenty-five fields get limits: DOB, RBXD, RBSI, RBOO and RBC take the
        // single limit 1, and CRI and RBT take 0-to-3 and 0-to-40 ranges with allowZero false.
        GetField<DOB>().Occurrences = new(1);
        GetField<CRI>().Occurrences = new(0, 3, allowZero: false);
        GetField<RBXD>().Occurrences = new(1);
        GetField<RBT>().Occurrences = new(0, 40, allowZero: false);
        GetField<RBSI>().Occurrences = new(1);
        GetField<RBOO>().Occurrences = new(1);
        GetField<RBC>().Occurrences = new(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBSR";
        // Same ORI and DAI order as RBRPTR and SRE; the subscription request types swap them.
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // Fixed once per instance, like the other Guid-based TCN defaults.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();

        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
