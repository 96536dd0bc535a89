/*
 * Defines validation for the FGP field of palm records. It has one column of class "N", 1 to 2
 * characters long, whose value is tied to a fixed list of codes. The field's occurrence bounds are
 * 1 and 6. The field constructor builds its column collection with the field itself passed as
 * parent, and only then assigns Columns.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class FGP : FieldValidation
{
	public FGP()
	{
		Field = "FGP";
		RecordType = RecordType.Palms;
		RecordNumber = 13;
		Occurrences = new MinMax(1, 6);

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "FGP";

			// Name and Description are set on the column here, not on the field. GEO and MMS do
			// the reverse, setting them on the field.
			Name = Properties.Efts.Type15_FGP_Name;

			CharType = "N";
			Length = new MinMax(1, 2);
			Description = Properties.Efts.Type15_FGP_Description;

			// Every code in this list is two characters, which matches the upper Length bound of
			// 2. The codes are not contiguous: they run 20 to 38 and then 81 to 86, with nothing
			// in between. From 35 onward all ten codes (35–38 and 81–86) map to
			// FingerNames.Unknown, so those codes share one label and differ only by their key.
			Values = new Serialization.AllowableValues
			{
				Required = true,
				Sorted = false,
				ShowKeyValue = false,
				AllowableValueCollection = new AllowableValueCollection
				{
					new AllowableValueLine("20", FingerNames.UnknownPalm),
					new AllowableValueLine("21", FingerNames.RightFullPalm),
					new AllowableValueLine("22", FingerNames.RightWritersPalm),
					new AllowableValueLine("23", FingerNames.LeftFullPalm),
					new AllowableValueLine("24", FingerNames.LeftWritersPalm),
					new AllowableValueLine("25", FingerNames.RightLowerPalm),
					new AllowableValueLine("26", FingerNames.RightUpperPalm),
					new AllowableValueLine("27", FingerNames.RightOtherPalm),
					new AllowableValueLine("28", FingerNames.LeftOtherPalm),
					new AllowableValueLine("29", FingerNames.RightInterdigital),
					new AllowableValueLine("30", FingerNames.RightThenar),
					new AllowableValueLine("31", FingerNames.RightHypothenar),
					new AllowableValueLine("32", FingerNames.LeftInterdigital),
					new AllowableValueLine("33", FingerNames.LeftThenar),
					new AllowableValueLine("34", FingerNames.LeftHypothenar),
					new AllowableValueLine("35", FingerNames.Unknown),
					new AllowableValueLine("36", FingerNames.Unknown),
					new AllowableValueLine("37", FingerNames.Unknown),
					new AllowableValueLine("38", FingerNames.Unknown),
					new AllowableValueLine("81", FingerNames.Unknown),
					new AllowableValueLine("82", FingerNames.Unknown),
					new AllowableValueLine("83", FingerNames.Unknown),
					new AllowableValueLine("84", FingerNames.Unknown),
					new AllowableValueLine("85", FingerNames.Unknown),
					new AllowableValueLine("86", FingerNames.Unknown)
				}
			};
		}
	}
}
