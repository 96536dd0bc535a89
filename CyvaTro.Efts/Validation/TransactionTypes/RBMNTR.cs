/*
 * Describes the Rap Back Maintenance Response, which has the widest Demographics record of these
 * types at twenty-two validators. It carries every RBMNT field except RBMI and adds MSG, ERS,
 * RBTD, RBSD and RBST. Control runs the same way as in the other types: the collection is built
 * first, then SetOccurrences tightens counts on the fields it just created, then SetDefaults seeds
 * the header values.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBMNTR : Serialization.Validation
{
    public RBMNTR()
    {
        Description = "Rap Back Maintenance Response";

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
                    new MSG(),
                    new CRI(),
                    new ERS(),
                    new RBXD(),
                    new RBR(),
                    new RBT(),
                    new RBSI(),
                    new RBTD(),
                    new RBSD(),
                    new RBNF(),
                    new RBOO(),
                    new RBUD(),
                    new RBDI(),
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
        // Fifteen fields get bounds here, more than any other type. RBXD, RBNF, RBOO and RBDI,
        // left open in RBMNT, are set to MinMax(1). LEN, IDC, ATN, RBTD, RBATN and RBST have no
        // override.
        GetField<SCO>().Occurrences = new MinMax(0, 9, false);
        GetField<FBI>().Occurrences = new MinMax(1);
        GetField<NAM>().Occurrences = new MinMax(1);
        GetField<DOB>().Occurrences = new MinMax(1);
        // MSG takes bounds 0 and 11. It is the only type here that limits MSG, because RBRN lists
        // MSG but sets no count.
        GetField<MSG>().Occurrences = new MinMax(0, 11, false);
        GetField<CRI>().Occurrences = new MinMax(0, 3, false);
        GetField<RBXD>().Occurrences = new MinMax(1);
        GetField<RBR>().Occurrences = new MinMax(0, 9, false);
        // A lower bound of 1 here, against 0 in RBMNT, is the one place where the response is
        // stricter than the matching request on the same field.
        GetField<RBT>().Occurrences = new MinMax(1, 40, false);
        GetField<RBSI>().Occurrences = new MinMax(1);
        GetField<RBSD>().Occurrences = new MinMax(1);
        GetField<RBNF>().Occurrences = new MinMax(1);
        GetField<RBOO>().Occurrences = new MinMax(1);
        GetField<RBUD>().Occurrences = new MinMax(0, 10, false);
        GetField<RBDI>().Occurrences = new MinMax(1);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBMNTR";
        // Same ORI and DAI pair as RBIHSR, swapped relative to RBMNT, so a request and its
        // response carry mirrored defaults.
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // A fresh GUID is assigned per constructed instance, not per validated transaction.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();
        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
