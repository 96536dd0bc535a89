/*
 * Holds the validation rules for the Rap Back Identity History Summary Response. The constructor
 * builds a record collection from the AddTransaction entry plus a Demographics record with
 * thirteen field validators. It then narrows repetition counts with SetOccurrences and fills
 * header and domain defaults with SetDefaults. Both helpers run only after RecordTypeValidations
 * is assigned, since they change the field instances created in that list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class RBIHSR : Serialization.Validation
{
    public RBIHSR()
    {
        Description = "Rap Back Identity History Summary Response";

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
                    new ERS(),
                    new RBNI(),
                    new RBSI(),
                    new RBUD(),
                    new RBTED()
                ]
            }
        };

        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Unlike RBMNT, NAM and DOB are also fixed at MinMax(1) here. RBNI and RBTED take bounds 1
        // and 10, while SCO, CRI and RBUD start at 0. LEN, IDC and ATN get no override and keep
        // the settings they were constructed with.
        GetField<SCO>().Occurrences = new MinMax(0, 9, false);
        GetField<FBI>().Occurrences = new MinMax(1);
        GetField<NAM>().Occurrences = new MinMax(1);
        GetField<DOB>().Occurrences = new MinMax(1);
        GetField<CRI>().Occurrences = new MinMax(0, 3, false);
        GetField<ERS>().Occurrences = new MinMax(1);
        GetField<RBNI>().Occurrences = new MinMax(1, 10, false);
        GetField<RBSI>().Occurrences = new MinMax(1);
        GetField<RBUD>().Occurrences = new MinMax(0, 10, false);
        GetField<RBTED>().Occurrences = new MinMax(1, 10, false);
    }

    private void SetDefaults()
    {
        GetFirstColumn<VER>().Default = "0500";
        GetFirstColumn<TOT>().Default = "RBIHSR";
        // ORI gets "WVIAFIS0Z" and DAI gets "USINQ019Z", the same pair as RBMNTR, RBN and RBRN and
        // the reverse of RBMNT and RBRPT.
        GetFirstColumn<ORI>().Default = "WVIAFIS0Z";
        GetFirstColumn<DAI>().Default = "USINQ019Z";
        // The GUID is drawn once per constructor call. Every transaction that takes its TCN
        // default from one RBIHSR instance therefore shares the same value, and only a new
        // instance yields a new one.
        GetFirstColumn<TCN>().Default = Guid.NewGuid().ToString();
        GetColumn<DOM.NAM>().Default = "NORAM";
        GetColumn<DOM.VER>().Default = "EBTS 10.0";
    }
}
