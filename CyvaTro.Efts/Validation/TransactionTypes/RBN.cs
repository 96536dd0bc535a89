/*
 * Sets up validation for the Rap Back Activity Notification, using the AddTransaction entry and a
 * Demographics record of seventeen validators. It is one of two types here without ATN, and it
 * shares RBIHSR's RBNI and RBTED fields. Occurrence overrides are the fewest of any type with an
 * FBI field.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBN : Serialization.Validation
{
    public RBN()
    {
        Description = "Rap Back Activity Notification";

        WarnUnknownField = false;
        CountFingers = false;

        RecordTypeValidations = new RecordTypeValidationCollection
        {
            this.AddTransaction(),
            new()
            {
                RecordType = RecordType.Demographics,
                FieldValidations =
                [
                    new LEN(),
                    new IDC(),
                    new SCO(),
                    new FBI(),
                    new NAM(),
                    new DOB(),
                    new CRI(),
                    new ERS(),
                    new RBXD(),
                    new RBNI(),
                    new RBSI(),
                    new RBTD(),
                    new RBSD(),
                    new RBUD(),
                    new RBTED(),
                    new RBATN(),
                    new RBST()
                ]
            }
        };

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only four fields, FBI, CRI, RBSI and RBSD, get MinMax(1). SCO, RBUD, RBNI and RBTED,
        // which other types bound to ranges up to 9 or 10, keep whatever their classes set.
        GetField<FBI>().Occurrences = new MinMax(1);
        // CRI is MinMax(1) here. Every other type gives CRI an upper bound of 3, with a lower
        // bound of 0, or 1 in RBRN.
        GetField<CRI>().Occurrences = new MinMax(1);
        GetField<RBSI>().Occurrences = new MinMax(1);
        GetField<RBSD>().Occurrences = new MinMax(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBN";
        // Same ORI and DAI pair as the other response and notification types.
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // Generated when the instance is constructed, so each RBN instance carries one TCN default
        // for all its uses.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();
        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
