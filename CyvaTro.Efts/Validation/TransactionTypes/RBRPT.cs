/*
 * Defines validation for the Rap Back Subscription List Request, with a Demographics record of
 * nine validators after the AddTransaction entry. It is the only type here without FBI, NAM and
 * DOB, and the only one with RAR and DTR. As elsewhere, bounds and defaults are applied after the
 * collection exists.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBRPT : Serialization.Validation
{
    public RBRPT()
    {
        Description = "Rap Back Subscription List Request";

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
                    new ATN(),
                    new SCO(),
                    new CRI(),
                    new RBR(),
                    new RAR(),
                    new RBSI(),
                    new DTR()
                ]
            }
        };

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only SCO, CRI and RBR receive bounds. RBSI, set to MinMax(1) in every other type here,
        // gets no override, and neither do RAR and DTR.
        GetField<SCO>().Occurrences = new MinMax(0, 9, false);
        GetField<CRI>().Occurrences = new MinMax(0, 3, false);
        GetField<RBR>().Occurrences = new MinMax(0, 9, false);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBRPT";
        // ORI and DAI use the same swapped pair as RBMNT, the other request type: ORI "USINQ019Z"
        // and DAI "WVIAFIS0Z".
        GetFirstColumn<ORI>().Default = "USINQ019Z";
        GetFirstColumn<DAI>().Default = "WVIAFIS0Z";
        // One GUID per constructed instance, reused as the TCN default for every transaction that
        // instance fills.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();
        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
