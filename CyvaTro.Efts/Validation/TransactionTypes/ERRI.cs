/*
 * Sets up the validation rules for an ERRI error response. Its demographics record matches ERRA's
 * except that it also accepts FBI and SID. The constructor first builds the record list, then sets
 * occurrence limits on three fields, then fills in defaults for Type01 first columns and DOM
 * columns. The TOT default is "ERRI", and every other default matches ERRA's.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class ERRI : Serialization.Validation
{
    public ERRI()
    {
        Description = "Information Transaction Error";

        WarnUnknownField = false;
        CountFingers = false;

        // The transaction record comes from the shared AddTransaction extension. The demographics
        // record is defined inline with eight fields.
        RecordTypeValidations = new RecordTypeValidationCollection()
        {
            // DTI transaction record
            this.AddTransaction(),

            // DOI transaction response
            new()
            {
                RecordType = Enums.RecordType.Demographics,
                FieldValidations = [
                    new RecordTypes.Type02.LEN(),   // Length of Record
                    new RecordTypes.Type02.IDC(),   // Information Designation Character
                    new RecordTypes.Type02.ATN(),   // Attention Recipient
                    new RecordTypes.Type02.SCO(),   // Secondary Recipient
                    new RecordTypes.Type02.FBI(),   // FBI Number
                    new RecordTypes.Type02.SID(),   // State Identification Number
                    new RecordTypes.Type02.MSG(),   // Message
                    new RecordTypes.Type02.CRI()    // Certification Information
                ],
            },
        };

        // The order matters here. Both helpers look up fields that exist only after
        // RecordTypeValidations has been assigned above.
        SetOccurrences();
        SetDefaults();
    }

    private void SetOccurrences()
    {
        // Only SCO, MSG and CRI get explicit limits, and they match ERRA's. FBI, SID and the other
        // fields keep their existing Occurrences.
        this.GetField<RecordTypes.Type02.SCO>().Occurrences = new(0, 9);
        this.GetField<RecordTypes.Type02.MSG>().Occurrences = new(1, 11);
        this.GetField<RecordTypes.Type02.CRI>().Occurrences = new(0, 3);
    }

    private void SetDefaults()
    {
        this.GetFirstColumn<RecordTypes.Type01.VER>().Default = "0500";
        this.GetFirstColumn<RecordTypes.Type01.TOT>().Default = "ERRI";
        this.GetFirstColumn<RecordTypes.Type01.ORI>().Default = "WVIAFIS0Z";
        this.GetFirstColumn<RecordTypes.Type01.DAI>().Default = "USINQ019Z";
        // The GUID is created when the constructor runs, so two ERRI instances get different
        // default TCN values.
        this.GetFirstColumn<RecordTypes.Type01.TCN>().Default = Guid.NewGuid().ToString();

        this.GetColumn<RecordTypes.Type01.DOM.NAM>().Default = "NORAM";
        this.GetColumn<RecordTypes.Type01.DOM.VER>().Default = "EBTS 10.0";
    }
}
