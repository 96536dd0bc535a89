using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;

namespace CyvaTro.Efts.Validation.TransactionTypes;

/// <summary>
/// Transaction record, Demographics record, Type 4 fingerprints, signature and Type 14
/// fingerprints. Unlike FAUF and NFUF, there are no palm records and no RB fields.
/// </summary>
public class DOCE : Serialization.Validation
{
    public DOCE()
    {
        Description = "Departmental Order";

        // Fingers are counted because fingerprint records are included. Unknown fields raise no
        // warning.
        WarnUnknownField = false;
        CountFingers = true;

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
                    new RecordTypes.Type02.RET(),   // Response Code
                    new RecordTypes.Type02.ATN(),   // Attention Recipient
                    new RecordTypes.Type02.SCO(),   // Secondary Recipient
                    new RecordTypes.Type02.OCA(),   // Originating Agency Case Number
                    new RecordTypes.Type02.FBI(),   // FBI Number <FNU>
                    new RecordTypes.Type02.SID(),   // State Identification Number
                    new RecordTypes.Type02.SOC(),   // Social Security Number
                    new RecordTypes.Type02.MNU(),   // Miscellaneous Number
                    new RecordTypes.Type02.NAM(),   // Name
                    new RecordTypes.Type02.AKA(),   // Alias
                    new RecordTypes.Type02.POB(),   // Place of Birth <BP>
                    new RecordTypes.Type02.CTZ(),   // Country of Citizenship
                    new RecordTypes.Type02.DOB(),   // Date of Birth
                    new RecordTypes.Type02.SEX(),   // Sex
                    new RecordTypes.Type02.RAC(),   // Race
                    new RecordTypes.Type02.SMT(),   // Scars, Marks, Tattoos
                    new RecordTypes.Type02.HGT(),   // Height
                    new RecordTypes.Type02.WGT(),   // Weight
                    new RecordTypes.Type02.EYE(),   // Eye Color
                    new RecordTypes.Type02.HAI(),   // Hair Color
                    new RecordTypes.Type02.RFP(),   // Reason Fingerprinted
                    new RecordTypes.Type02.DPR(),   // Date Printed
                    new RecordTypes.Type02.EAD(),   // Encompassing Agency Assigned ORI Number
                    new RecordTypes.Type02.OCP(),   // Other Controlling Agency Name and Address
                    new RecordTypes.Type02.RES(),   // Responses to Inquiry on State Criminal History Record
                    new RecordTypes.Type02.TSR(),   // Thumbs Slap Reference Number
                    new RecordTypes.Type02.IMA(),   // Image of Instrument
                    new RecordTypes.Type02.RAP(),   // Right Area Position/Page Number
                    new RecordTypes.Type02.CRI(),   // Certification Information
                    new RecordTypes.Type02.AMP()    // Amputation Indicator
                ],
            },

            // DOI fingerprint images
            this.AddFingerprintsType4(),

            // DOI Signature
            this.AddSignature(),

            // DOI supplemental fingerprint images
            this.AddFingerprintsType14()
        };

        // Both calls look up fields created in the collection above, so they must run after it is
        // assigned.
        SetOccurrences();
        SetOverrides();
    }

    private void SetOccurrences()
    {
        // Each listed field gets the single-value MinMax. Fields not listed here are left
        // unchanged.
        this.GetField<RecordTypes.Type02.LEN>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.IDC>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.RET>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.NAM>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.POB>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.DOB>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.SEX>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.RAC>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.HGT>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.WGT>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.EYE>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.HAI>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.RFP>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.DPR>().Occurrences = new(1);
        this.GetField<RecordTypes.Type02.CRI>().Occurrences = new(1);
    }

    private void SetOverrides()
    {
        // Only the TOT default is set. Unlike the other transactions, VER, ORI, DAI, TCN and the
        // DOM columns get no default here.
        this.GetField<RecordTypes.Type01.TOT>().FirstColumn.Default = "DOCE";
    }
}
