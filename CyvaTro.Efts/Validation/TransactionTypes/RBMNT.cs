/*
 * Defines validation for the Rap Back Maintenance Request. It pairs the AddTransaction entry with
 * a Demographics record of eighteen field validators, then sets repetition bounds and header
 * defaults, in that order. RBMI appears only in this type. ERS, which the response types carry, is
 * absent.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBMNT : Serialization.Validation
{
    public RBMNT()
    {
        Description = "Rap Back Maintenance Request";

        // These two switches are set the same way in every Rap Back transaction type in this
        // folder.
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
                    new FBI(),
                    new NAM(),
                    new DOB(),
                    new CRI(),
                    new RBXD(),
                    new RBR(),
                    new RBMI(),
                    new RBT(),
                    new RBSI(),
                    new RBNF(),
                    new RBOO(),
                    new RBUD(),
                    new RBDI(),
                    new RBATN()
                ]
            }
        };

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only eight fields get explicit counts here. NAM, DOB, RBXD, RBNF, RBOO, RBDI and RBATN
        // keep their constructed settings, although RBMNTR pins most of them to MinMax(1).
        GetField<SCO>().Occurrences = new MinMax(0, 9, false);
        GetField<FBI>().Occurrences = new MinMax(1);
        GetField<CRI>().Occurrences = new MinMax(0, 3, false);
        GetField<RBR>().Occurrences = new MinMax(0, 9, false);
        GetField<RBMI>().Occurrences = new MinMax(1);
        // RBT starts at 0, so a request with no RBT entry fits these bounds. RBMNTR raises the
        // lower bound to 1.
        GetField<RBT>().Occurrences = new MinMax(0, 40, false);
        GetField<RBSI>().Occurrences = new MinMax(1);
        GetField<RBUD>().Occurrences = new MinMax(0, 10, false);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBMNT";
        // ORI and DAI are the reverse of the response types: ORI gets "USINQ019Z" and DAI
        // "WVIAFIS0Z", matching only RBRPT.
        GetFirstColumn<ORI>().Default = "USINQ019Z";
        GetFirstColumn<DAI>().Default = "WVIAFIS0Z";
        // Set once per instance, so a reused RBMNT hands the same TCN default to every transaction
        // built from it.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();
        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
