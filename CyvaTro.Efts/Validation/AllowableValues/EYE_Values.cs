/*
 * Builds the fixed list of three-letter eye color codes, pairing each key with display text from
 * EyeColors. The constructor sets the three inherited flags, then assigns the finished collection.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.AllowableValues;

public class EYE_Values : CyvaTro.Efts.Serialization.AllowableValues
{
    public EYE_Values()
    {
        Required = true;
        Sorted = false;
        ShowKeyValue = false;
        // The ten keys are distinct three-letter strings, and "XXX" is listed like any other
        // entry. Each key's display text comes from the matching EyeColors member, not from the
        // key itself.
        var eyeColors = new AllowableValueCollection
        {
            new AllowableValueLine("BLK", EyeColors.BLK),
            new AllowableValueLine("BLU", EyeColors.BLU),
            new AllowableValueLine("BRO", EyeColors.BRO),
            new AllowableValueLine("GRY", EyeColors.GRY),
            new AllowableValueLine("GRN", EyeColors.GRN),
            new AllowableValueLine("HAZ", EyeColors.HAZ),
            new AllowableValueLine("MAR", EyeColors.MAR),
            new AllowableValueLine("MUL", EyeColors.MUL),
            new AllowableValueLine("PNK", EyeColors.PNK),
            new AllowableValueLine("XXX", EyeColors.XXX),
            
        };

        AllowableValueCollection = eyeColors;
    }
}
