/*
 * Defines the IMP field of palm records as one column of class "N" whose value is restricted to a
 * list of impression-type codes. Each code is paired with an ImpressionTypes label. Length is a
 * MinMax built from the single value 2, and the name and description come from resources.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Properties;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

public class IMP : FieldValidation
{
	public IMP()
	{
		Field = "IMP";
		RecordType = RecordType.Palms;
		RecordNumber = 3;

		ColumnValidationCollection columns = new ColumnValidationCollection();
		columns.Add(new Column(this));
		Columns = columns;
	}

	public class Column : ColumnValidation
	{
		public Column(FieldValidation parent) : base(parent) 
		{
			Column = "IMP";

			Name = Properties.Efts.Type15_IMP_Name;

			CharType = "N";
			Length = new MinMax(2);
			Description = Properties.Efts.Type15_IMP_Description;

			// The codes run contiguously from "0" to "7", eight entries, each with a distinct
			// ImpressionTypes label. Unlike the FGP list, no two codes share a label. Required is
			// true and Sorted is false here, as in FGP.
			Values = new Serialization.AllowableValues
			{
				Required = true,
				Sorted = false,
				ShowKeyValue = false,
				AllowableValueCollection = new AllowableValueCollection
				{
					new AllowableValueLine("0", ImpressionTypes.LiveScanPlain),
					new AllowableValueLine("1", ImpressionTypes.LiveScanRolled),
					new AllowableValueLine("2", ImpressionTypes.NonLiveScanPlain),
					new AllowableValueLine("3", ImpressionTypes.NonLiveScanRolled),
					new AllowableValueLine("4", ImpressionTypes.LatentImpression),
					new AllowableValueLine("5", ImpressionTypes.LatentTracing),
					new AllowableValueLine("6", ImpressionTypes.LatentPhoto),
					new AllowableValueLine("7", ImpressionTypes.LatentLift)
				}
			};
		}
	}
}
