/*
 * Sets up validation for the DOCE scheduling transaction. The constructor builds a list of
 * records: the transaction record, a Type02 demographics record with its fields, Type-4
 * fingerprints, signature, photograph and Type-14 fingerprints. It then adjusts single fields
 * inside that list. The LEN alias and the fully qualified NAM and DOB pick the Type02 definitions,
 * because the Type01 namespace is imported as well.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type01;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using LEN = CyvaTro.Efts.Validation.RecordTypes.Type02.LEN;
using CyvaTro.Efts.Validation.Rules;
using DEMOS = CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling;

namespace CyvaTro.Demographics.Scheduling.Validation.TransactionTypes;

/// <summary>
/// Validation for the scheduling transaction of type DOCE.
/// </summary>
public class DOCE : Efts.Serialization.Validation
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DOCE"/> class.
    /// </summary>
    public DOCE()
    {
        this.Description = "Scheduling";
        this.WarnUnknownField = false;
        this.CountFingers = true;

        // The demographics record is built inline with its own field list, while the other records
        // come from the Add helpers.
        this.RecordTypeValidations = new RecordTypeValidationCollection
        {
            this.AddTransaction(),
            new(RecordType.Demographics)
            {
                FieldValidations = new(
                [
                    new LEN(),
                    new IDC(),
                    new RET(),
                    new CyvaTro.Efts.Validation.RecordTypes.Type02.NAM(),
                    new CyvaTro.Efts.Validation.RecordTypes.Type02.DOB(),
                    new DPR(),
                    new IMA(),
                    new AMP(),
                    new DEMOS.Email(),
                    new DEMOS.Phone()
                ])
            },
            this.AddFingerprintsType4(),
            this.AddSignature(),
            this.AddPhotograph(),
            this.AddFingerprintsType14(),
        };

        // These calls must follow the assignment above, since both fetch fields with GetField and
        // set properties on the result; a field missing from the list would fail with a null
        // reference.
        this.SetOccurrences();
        this.SetOverrides();
    }

    private void SetOccurrences()
    {
        // Only LEN and IDC get occurrence settings here, each given the single value 1.
        GetField<LEN>()!.Occurrences = new(1);
        GetField<IDC>()!.Occurrences = new(1);
    }

    private void SetOverrides()
    {
        // Transaction

        GetFirstColumn<VER>()!.Default = "0501";

        // TOT defaults to this class's own transaction code, and DAI and ORI default to the same
        // agency value.
        GetField<TOT>()!.FirstColumn!.Default = "DOCE";
        GetField<DAI>()!.FirstColumn!.Default = "CYVATRO";
        GetField<ORI>()!.FirstColumn!.Default = "CYVATRO";

        // Demographics

        GetField<CyvaTro.Efts.Validation.RecordTypes.Type02.NAM>()!.Enabled = false; // not required
        // The name field stays disabled, but its column still gets the length pair 3 and 100 and
        // one FullNameSuffixSpace rule bound to that column, which replaces any earlier rule list.
        GetField<CyvaTro.Efts.Validation.RecordTypes.Type02.NAM>()!.FirstColumn!.Length = new(3, 100);
        GetField<CyvaTro.Efts.Validation.RecordTypes.Type02.NAM>()!.FirstColumn!.Rules = [new FullNameSuffixSpace(GetField<CyvaTro.Efts.Validation.RecordTypes.Type02.NAM>()!.FirstColumn!)];

        GetField<DEMOS.Email>()!.Enabled = false; // not required
        GetField<DEMOS.Phone>()!.Enabled = false; // not required
    }
}
