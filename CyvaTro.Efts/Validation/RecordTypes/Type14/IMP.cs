/*
 * Holds the rule for Type 14 field number 3, a single numeric column limited to eight impression
 * codes, 0 through 7, each paired with a name from the ImpressionTypes resources.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type14;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

/// <summary>
/// Provides validation rules for IMP field
/// </summary>
public class IMP : FieldValidation
{
    public IMP()
    {
        Field = nameof(IMP);
        RecordType = RecordType.FingerprintsType14;
        RecordNumber = 3;
        Columns = new()
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, null)
        {
            // The field and the column both take the name IMP through nameof, so renaming the
            // class changes both.
            Column = nameof(IMP);
            Name = Properties.Efts.Type14_IMP_Name;
            CharType = "N";
            Length = new(1, 2);
            Description = Properties.Efts.Type14_IMP_Description;
            // By their resource names, codes 0 to 3 are live-scan or non-live-scan impressions,
            // plain or rolled, and codes 4 to 7 are latent impression, tracing, photo and lift.
            Values = new()
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new()
                    {
                        new("0", CyvaTro.Efts.Properties.ImpressionTypes.LiveScanPlain),
                        new("1", CyvaTro.Efts.Properties.ImpressionTypes.LiveScanRolled),
                        new("2", CyvaTro.Efts.Properties.ImpressionTypes.NonLiveScanPlain),
                        new("3", CyvaTro.Efts.Properties.ImpressionTypes.NonLiveScanRolled),
                        new("4", CyvaTro.Efts.Properties.ImpressionTypes.LatentImpression),
                        new("5", CyvaTro.Efts.Properties.ImpressionTypes.LatentTracing),
                        new("6", CyvaTro.Efts.Properties.ImpressionTypes.LatentPhoto),
                        new("7", CyvaTro.Efts.Properties.ImpressionTypes.LatentLift),
                    }
            };
        }
    }
}
