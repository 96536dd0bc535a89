/*
 * Builds the validation schema for a PRINT fingerprint-card transaction. The constructor lists the
 * record types the transaction may hold: a transaction header, a Demographics record with an
 * explicit field list, Type-4 fingerprints, a signature, Type-14 fingerprints and palms. The
 * Demographics list mixes the shared Type02 fields with fields from the CyvaTro namespace. Once
 * that collection is assigned, two private steps adjust individual fields in place: occurrence
 * limits first, then default values.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Extensions;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using T01VER = CyvaTro.Efts.Validation.RecordTypes.Type01.VER;
using T01TOT = CyvaTro.Efts.Validation.RecordTypes.Type01.TOT;
using T01DAI = CyvaTro.Efts.Validation.RecordTypes.Type01.DAI;
using T01ORI = CyvaTro.Efts.Validation.RecordTypes.Type01.ORI;

namespace CyvaTro.Demographics.FingerprintCard.Validation.TransactionTypes;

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
					new RFP(),
					new DPR(),
					new EAD(),
					new OCP(),
					new RES(),
					new MIL(),
					new IMA(),
					new CRI(),
					new AMP(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Email(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Phone(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Archive(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Validation(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.ClientId(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.SubjectSig(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.OfficialSig(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Location(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.EmployeeId(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.ApplicantId(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAuthCode(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentTransId(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Technician(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentAmount(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentMethod(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.PaymentReference(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.TechnicianError(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.Collector(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.TextMessagePermitted(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.DOC1(),
					new Efts.Validation.RecordTypes.Type02.CyvaTro.DOC2()
				])
			},
			this.AddFingerprintsType4(),
			this.AddSignature(),
			this.AddFingerprintsType14(),
			this.AddPalms()
		};

		// These calls edit fields of the schema assigned just above, so they must come after that
		// assignment. Every lookup uses the ! operator, so a field that GetField cannot find
		// throws a NullReferenceException during construction instead of being skipped.
		this.SetOccurrences();
		this.SetOverrides();
	}

	private void SetOccurrences()
	{
		// Each field gets a new Occurrences object rather than an edit to its existing one.
		this.GetField<NAM>()!.Occurrences = new(1);
		this.GetField<CRI>()!.Occurrences = new(0, 3, false);
		// Email and Phone are written with their full names because they are the CyvaTro-namespace
		// fields, not Type02 fields.
		this.GetField<Efts.Validation.RecordTypes.Type02.CyvaTro.Email>()!.Occurrences = new(1);
		this.GetField<Efts.Validation.RecordTypes.Type02.CyvaTro.Phone>()!.Occurrences = new(1);
	}

	private void SetOverrides()
	{
		// VER is reached through GetFirstColumn, while the other fields go through FirstColumn.
		// Both paths end in !, so a missing field or column fails here.
		this.GetFirstColumn<T01VER>()!.Default = "0500";
		this.GetField<T01TOT>()!.FirstColumn!.Default = "PRINT";
		this.GetField<T01DAI>()!.FirstColumn!.Default = "CYVATRO";
		this.GetField<T01ORI>()!.FirstColumn!.Default = "CYVATRO";
		// CRI gets the same default as DAI and ORI.
		this.GetField<Efts.Validation.RecordTypes.Type02.CRI>()!.FirstColumn!.Default = "CYVATRO";
	}
}
