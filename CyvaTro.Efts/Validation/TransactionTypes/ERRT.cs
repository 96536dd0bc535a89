/*
 * Sets up the validation rules for an ERRT error response, whose demographics record accepts
 * twelve Type02 fields, including SDOB and SNAM. After the record list is built, it sets
 * occurrence limits for CRI and MSG and fills in Type01 and DOM defaults. Unlike ERRA and ERRI, it
 * builds the default TCN from the UTC date and a random number rather than a GUID.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;

namespace CyvaTro.Efts.Validation.TransactionTypes;

public class ERRT : Serialization.Validation
{
    public ERRT()
    {
        Description = "Tenprint Transaction Error Response";

        WarnUnknownField = false;
        CountFingers = false;

        // Unlike ERRA and ERRI, the demographics record here also allows OCA, MNU, SDOB and SNAM.
        RecordTypeValidations = new RecordTypeValidationCollection()
        {
            // DTI transaction record
            this.AddTransaction(),

            // DRR tenprint transaction response
            new()
            {
                RecordType = Enums.RecordType.Demographics,
                FieldValidations = [
                    new RecordTypes.Type02.LEN(),   // Length of Record
                    new RecordTypes.Type02.IDC(),   // Information Designation Character
                    new RecordTypes.Type02.ATN(),   // Attention Recipient
                    new RecordTypes.Type02.SCO(),   // Secondary Recipient
                    new RecordTypes.Type02.OCA(),   // Originating Agency Case Number
                    new RecordTypes.Type02.FBI(),   // FBI <FNU>
                    new RecordTypes.Type02.SID(),   // State ID
                    new RecordTypes.Type02.MNU(),   // Miscellaneous Number
                    new RecordTypes.Type02.MSG(),   // Message
                    new RecordTypes.Type02.CRI(),   // Certification Information
                    new RecordTypes.Type02.SDOB(),  // Submitted Date Of Birth
                    new RecordTypes.Type02.SNAM()   // Submitted Name
                ],
            },
        };

        // Both helpers must follow the assignment of RecordTypeValidations, because they look up
        // fields added there.
        SetOccurrences();
        SetOverrides();
    }

    private void SetOccurrences()
    {
        this.GetField<RecordTypes.Type02.CRI>().Occurrences = new(0, 3);
        // MSG is passed (0, 100) here, where ERRA and ERRI pass (1, 11).
        this.GetField<RecordTypes.Type02.MSG>().Occurrences = new(0, 100);
    }

    private void SetOverrides()
    {
        this.GetFirstColumn<RecordTypes.Type01.VER>().Default = "0500";
        this.GetFirstColumn<RecordTypes.Type01.TOT>().Default = "ERRT";
        this.GetFirstColumn<RecordTypes.Type01.ORI>().Default = "WVIAFIS0Z";
        this.GetFirstColumn<RecordTypes.Type01.DAI>().Default = "USINQ019Z";
        // The TCN is "E", then eight UTC date digits, then a random number below 1,000,000,000
        // padded to twelve digits, for 21 characters in all. For example, a draw of 42 gives the
        // suffix "000000000042". Because the bound has nine digits, the first three padded digits
        // are always zero. A new Random is created on every constructor call.
        this.GetFirstColumn<RecordTypes.Type01.TCN>().Default = $"E{DateTime.UtcNow:yyyyMMdd}{new Random().Next(1000000000):D12}";

        this.GetColumn<RecordTypes.Type01.DOM.NAM>().Default = "NORAM";
        this.GetColumn<RecordTypes.Type01.DOM.VER>().Default = "EBTS 10.0";
    }
}
