/*
 * Builds the fixed list of three-letter hair color codes, pairing each key with display text from
 * HairColors. The constructor sets the three inherited flags, then assigns the finished
 * collection.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.AllowableValues;

public class HAI_Values : CyvaTro.Efts.Serialization.AllowableValues
{
    public HAI_Values()
    {
        Required = true;
        Sorted = false;
        ShowKeyValue = false;
        // Fourteen distinct keys. Several of them, such as "BLK", "BLU", "GRY" and "XXX", also
        // appear in EYE_Values. Here they take their text from HairColors, so the same key can
        // display differently in the two lists.
        var hairColors = new AllowableValueCollection
        {
            new AllowableValueLine("BAL", HairColors.BAL),
            new AllowableValueLine("BLK", HairColors.BLK),
            new AllowableValueLine("BLN", HairColors.BLN),
            new AllowableValueLine("BLU", HairColors.BLU),
            new AllowableValueLine("BRO", HairColors.BRO),
            new AllowableValueLine("GRY", HairColors.GRY),
            new AllowableValueLine("GRN", HairColors.GRN),
            new AllowableValueLine("ONG", HairColors.ONG),
            new AllowableValueLine("PNK", HairColors.PNK),
            new AllowableValueLine("PLE", HairColors.PLE),
            new AllowableValueLine("RED", HairColors.RED),
            new AllowableValueLine("SDY", HairColors.SDY),
            new AllowableValueLine("WHI", HairColors.WHI),
            new AllowableValueLine("XXX", HairColors.XXX),
        };

        AllowableValueCollection = hairColors;
    }
}
