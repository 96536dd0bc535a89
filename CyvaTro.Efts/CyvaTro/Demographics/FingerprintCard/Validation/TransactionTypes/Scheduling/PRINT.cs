/*
 * Builds the schema for the scheduling form of the PRINT fingerprint-card transaction. Its
 * Demographics record holds only fields from the shared Type02 set, alongside the record types
 * from the Add… helpers. The constructor then sets occurrence limits and Type 1 and CRI defaults
 * on that schema.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using T01VER = CyvaTro.Efts.Validation.RecordTypes.Type01.VER;
using T01TOT = CyvaTro.Efts.Validation.RecordTypes.Type01.TOT;
using T01DAI = CyvaTro.Efts.Validation.RecordTypes.Type01.DAI;
using T01ORI = CyvaTro.Efts.Validation.RecordTypes.Type01.ORI;

namespace CyvaTro.Demographics.FingerprintCard.Validation.TransactionTypes.Scheduling;

public class PRINT : Efts.Serialization.Validation
{
	public PRINT()
	{
		this.Description = "FingerprintCard";
		this.WarnUnknownField = false;
		this.CountFingers = true;

		this.RecordTypeValidations = new RecordTypeValidationCollection()
		{
			this.AddTransaction(),
			new RecordTypeValidation(RecordType.Demographics)
			{
				FieldValidations = new FieldValidationDictionary([
					new LEN(),
					new IDC(),
					new ATN(),
					new SCO(),
					new OCA(),
					new FBI(),
					new SOC(),
					new MNU(),
					new NAM(),
					new POB(),
					new CTZ(),
					new DOB(),
					new SEX(),
					new RAC(),
					new SMT(),
					new HGT(),
					new WGT(),
					new EYE(),
					new HAI(),
					new DPR(),
					new EAD(),
					new OCP(),
					new RES(),
					new MIL(),
					new IMA(),
					new CRI(),
					new AMP()
				])
			},
			this.AddFingerprintsType4(),
			this.AddSignature(),
			this.AddFingerprintsType14(),
			this.AddPalms()
		};

		// These calls work on fields in the collection assigned above, so they must run after it.
		// A field missing from that schema makes the ! dereference throw while the object is being
		// constructed.
		this.SetOccurrences();
		this.SetOverrides();
	}

	private void SetOccurrences()
	{
		this.GetField<NAM>()!.Occurrences = new(1);
		// CRI is given the three-argument form, and NAM the single-value form.
		this.GetField<CRI>()!.Occurrences = new(0, 3, false);
	}

	private void SetOverrides()
	{
		// The TOT default matches the class name. DAI, ORI and CRI share one value.
		this.GetFirstColumn<T01VER>()!.Default = "0500";
		this.GetField<T01TOT>()!.FirstColumn!.Default = "PRINT";
		this.GetField<T01DAI>()!.FirstColumn!.Default = "CYVATRO";
		this.GetField<T01ORI>()!.FirstColumn!.Default = "CYVATRO";
		this.GetField<Efts.Validation.RecordTypes.Type02.CRI>()!.FirstColumn!.Default = "CYVATRO";
	}
}
