/*
 * Builds the validation rules for the "RBRPTR" transaction: a transaction record from
 * AddTransaction and one demographics record limited to seven field validations, with no image
 * records and CountFingers off. The constructor fills the record list, assigns it to
 * RecordTypeValidations, and only then runs SetOccurrences and SetDefaults, which find fields by
 * type in those records.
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

public class RBRPTR : Serialization.Validation
{
    public RBRPTR() : base()
    {
        Description = "Rap Back Subscription List Response";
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
                new MSG(),
                new CRI(),
                new RBSL()
            ])
        });

        RecordTypeValidations = recordTypeValidations;

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only SCO and CRI get explicit occurrence limits here; the other five demographic fields
        // are left as their validations were constructed.
        GetField<SCO>().Occurrences = new(0, 9, allowZero: false);
        GetField<CRI>().Occurrences = new(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBRPTR";
        // ORI and DAI take the same pair and order as RBSR and SRE, while the subscription request
        // types RBSCRM and RBSCVL swap the two values.
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // The Guid is drawn once, when this validation is constructed, so the TCN default differs
        // between instances but not between uses of one instance.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();

        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
