/*
 * Defines the validation profile for a PRINT transaction: which record types it holds and which
 * demographic (Type 2) fields the demographics record may contain. The constructor builds the
 * record list in a fixed order of transaction, demographics, Type 4 fingerprints, signature, Type
 * 14 fingerprints and palms. The non-demographic records come from extension methods called on
 * this instance. Only after the list is assigned does it change one field's occurrence setting and
 * set default values on four fields.
 */
using CyvaTro.Efts.Validation;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;

namespace CyvaTro.Lite.ValidationFiles;

/// <summary>
/// Set up entirely in the constructor, so each new PRINT carries the full field list and overrides.
/// </summary>
public class PRINT : Efts.Serialization.Validation
{
    public PRINT()
    {
        Description = "Kiosk";
        WarnUnknownField = false;
        CountFingers = true;
        // The list order sets the order of the record type validations: transaction, demographics,
        // Type 4 prints, signature, Type 14 prints, palms.
        RecordTypeValidations = new()
        {
            this.AddTransaction(),
            new Efts.Serialization.RecordTypeValidation(Efts.Enums.RecordType.Demographics) {
                FieldValidations = new Efts.Serialization.FieldValidationDictionary {
                    { nameof(LEN), new LEN() },
                    { nameof(IDC), new IDC() },
                    { nameof(ATN), new ATN() },
                    { nameof(SCO), new SCO() },
                    { nameof(OCA), new OCA() },
                    { nameof(FBI), new FBI() },
                    { nameof(SOC), new SOC() },
                    { nameof(MNU), new MNU() },
                    { nameof(NAM), new NAM() },
                    { nameof(POB), new POB() },
                    { nameof(CTZ), new CTZ() },
                    { nameof(DOB), new DOB() },
                    { nameof(SEX), new SEX() },
                    { nameof(RAC), new RAC() },
                    { nameof(SMT), new SMT() },
                    { nameof(HGT), new HGT() },
                    { nameof(WGT), new WGT() },
                    { nameof(EYE), new EYE() },
                    { nameof(HAI), new HAI() },
                    { nameof(RFP), new RFP() },
                    { nameof(DPR), new DPR() },
                    { nameof(EAD), new EAD() },
                    { nameof(OCP), new OCP() },
                    { nameof(RES), new RES() },
                    { nameof(MIL), new MIL() },
                    { nameof(IMA), new IMA() },
                    { nameof(CRI), new CRI() },
                    { nameof(AMP), new AMP() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Email), new Efts.Validation.RecordTypes.Type02.CyvaTro.Email() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Phone), new Efts.Validation.RecordTypes.Type02.CyvaTro.Phone() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Archive), new Efts.Validation.RecordTypes.Type02.CyvaTro.Archive() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Validation), new Efts.Validation.RecordTypes.Type02.CyvaTro.Validation() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.ClientId), new Efts.Validation.RecordTypes.Type02.CyvaTro.ClientId() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.SubjectSig), new Efts.Validation.RecordTypes.Type02.CyvaTro.SubjectSig() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.OfficialSig), new Efts.Validation.RecordTypes.Type02.CyvaTro.OfficialSig() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Location), new Efts.Validation.RecordTypes.Type02.CyvaTro.Location() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.EmployeeId), new Efts.Validation.RecordTypes.Type02.CyvaTro.EmployeeId() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.ApplicantId), new Efts.Validation.RecordTypes.Type02.CyvaTro.ApplicantId() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAuthCode), new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAuthCode() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentTransId), new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentTransId() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Technician), new Efts.Validation.RecordTypes.Type02.CyvaTro.Technician() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAmount), new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAmount() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentMethod), new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentMethod() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentReference), new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentReference() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.TechnicianError), new Efts.Validation.RecordTypes.Type02.CyvaTro.TechnicianError() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.Collector), new Efts.Validation.RecordTypes.Type02.CyvaTro.Collector() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.DOC1), new Efts.Validation.RecordTypes.Type02.CyvaTro.DOC1() },
                    { nameof(Efts.Validation.RecordTypes.Type02.CyvaTro.DOC2), new Efts.Validation.RecordTypes.Type02.CyvaTro.DOC2() }
               }
           },
            this.AddFingerprintsType4(),
            this.AddSignature(),
            this.AddFingerprintsType14(),
            this.AddPalms(),
        };

        // Must run after RecordTypeValidations is assigned, since it reaches the fields through
        // GetField.
        SetOccurrences();

        SetOverrides();
    }

    /// <summary>
    /// NAM is the only field whose Occurrences is replaced here; all others keep the value their
    /// own class gives them.
    /// </summary>
    private void SetOccurrences()
    {
        GetField<NAM>().Occurrences = new(1);
    }

    /// <summary>
    /// Sets fixed first-column defaults: TOT becomes "PRINT", matching this profile's name, and
    /// DAI, ORI and the Type 2 CRI become "CYVATRO".
    /// </summary>
    private void SetOverrides()
    {
        GetField<TOT>().FirstColumn.Default = "PRINT";
        GetField<DAI>().FirstColumn.Default = "CYVATRO";
        GetField<ORI>().FirstColumn.Default = "CYVATRO";
        // Qualified so that it refers to the Type 2 CRI class, the same type registered in the
        // demographics dictionary above.
        GetField<Efts.Validation.RecordTypes.Type02.CRI>().FirstColumn.Default = "CYVATRO";
    }
}
