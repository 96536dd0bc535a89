/*
 * Validation for the "CJIS Response" transaction, whose TOT defaults to "SRE". It has a
 * transaction record and a demographics record with thirty-six field validations, the widest list
 * among these types, and no image records. Unlike the rap back types, occurrence limits also go on
 * LEN and IDC. Its TCN default is built from a prefix, the date and a random number instead of a
 * Guid.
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

public class SRE : Serialization.Validation
{
    public SRE() : base()
    {
        Description = "CJIS Response";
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
                new SID(),
                new NAM(),
                new EAD(),
                new OCP(),
                new RES(),
                new SRF(),
                new MSG(),
                new CRI(),
                new ERS(),
                new TAA(),
                new SDOB(),
                new SNAM(),
                new RBXD(),
                new DNAC(),
                new RBR(),
                new BIA(),
                new EVI(),
                new ESI(),
                new RBT(),
                new RBSI(),
                new RBTD(),
                new RBSD(),
                new BIE(),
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
        // LEN and IDC take the single limit 1, and CRI takes the same 0-to-3 range with allowZero
        // false used by the rap back types.
        GetField<LEN>().Occurrences = new(1);
        GetField<IDC>().Occurrences = new(1);
        GetField<CRI>().Occurrences = new(0, 3, allowZero: false);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "SRE";
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // Built once per instance from 'E', the UTC date as eight yyyyMMdd digits, and a random
        // value below 1,000,000,000 zero-padded to twelve digits, so it is always 21 characters; a
        // draw of 42 gives the suffix 000000000042. Since the bound has nine digits, the first
        // three of the twelve are always zero.
        GetFirstColumn<TCN>().Default = $"{'E'}{DateTime.UtcNow:yyyyMMdd}{new Random().Next(1000000000):D12}";

        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
