/*
 * Builds three finger-position value lists, each set up in its constructor the same way: set the
 * three inherited flags, then assign a newly built collection. Each list contains the one before
 * it. FGP_Rolls has keys "01" to "10", FGP_Slaps adds "11" to "14", and FGP_SlapsBothThumbs adds
 * "15". Keys are zero-padded two-character strings, and their display text comes from FingerNames.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Properties;

namespace CyvaTro.Efts.Validation.AllowableValues;

/// <summary>
/// Ten entries, one per finger: the right hand first, from thumb "01" to little "05", then the left
/// hand from "06" to "10".
/// </summary>
public class FGP_Rolls : CyvaTro.Efts.Serialization.AllowableValues
{
    public FGP_Rolls()
    {
        Required = true;
        Sorted = false;
        ShowKeyValue = false;
        var rt = new AllowableValueCollection
        {
            new AllowableValueLine("01", FingerNames.RightThumb),
            new AllowableValueLine("02", FingerNames.RightIndex),
            new AllowableValueLine("03", FingerNames.RightMiddle),
            new AllowableValueLine("04", FingerNames.RightRing),
            new AllowableValueLine("05", FingerNames.RightLittle),
            new AllowableValueLine("06", FingerNames.LeftThumb),
            new AllowableValueLine("07", FingerNames.LeftIndex),
            new AllowableValueLine("08", FingerNames.LeftMiddle),
            new AllowableValueLine("09", FingerNames.LeftRing),
            new AllowableValueLine("10", FingerNames.LeftLittle),

            
        };

        // Every instance builds and assigns its own new collection, so two instances never start
        // out sharing one list object.
        AllowableValueCollection = rt;
    }
}

/// <summary>
/// Has the same ten keys as FGP_Rolls plus four more, "11" to "14", which pair with the Plain
/// members of FingerNames.
/// </summary>
public class FGP_Slaps : CyvaTro.Efts.Serialization.AllowableValues
{
    public FGP_Slaps()
    {
        Required = true;
        Sorted = false;
        ShowKeyValue = false;
        // The shared keys "01" to "10" are written out in full here and in the other two classes
        // rather than reused. A change to any of them must be repeated in all three lists to keep
        // them aligned.
        var rt = new AllowableValueCollection
        {
            new AllowableValueLine("01", FingerNames.RightThumb),
            new AllowableValueLine("02", FingerNames.RightIndex),
            new AllowableValueLine("03", FingerNames.RightMiddle),
            new AllowableValueLine("04", FingerNames.RightRing),
            new AllowableValueLine("05", FingerNames.RightLittle),
            new AllowableValueLine("06", FingerNames.LeftThumb),
            new AllowableValueLine("07", FingerNames.LeftIndex),
            new AllowableValueLine("08", FingerNames.LeftMiddle),
            new AllowableValueLine("09", FingerNames.LeftRing),
            new AllowableValueLine("10", FingerNames.LeftLittle),
            new AllowableValueLine("11", FingerNames.PlainRightThumb),
            new AllowableValueLine("12", FingerNames.PlainLeftThumb),
            new AllowableValueLine("13", FingerNames.PlainRightFour),
            new AllowableValueLine("14", FingerNames.PlainLeftFour),
            
        };

        AllowableValueCollection = rt;
    }
}

/// <summary>
/// Contains everything in FGP_Slaps plus one extra key, "15", paired with
/// FingerNames.PlainBothThumbs. It is the only list in this file that includes it.
/// </summary>
public class FGP_SlapsBothThumbs : CyvaTro.Efts.Serialization.AllowableValues
{
    public FGP_SlapsBothThumbs()
    {
        Required = true;
        Sorted = false;
        ShowKeyValue = false;
        var rt = new AllowableValueCollection
        {
            new AllowableValueLine("01", FingerNames.RightThumb),
            new AllowableValueLine("02", FingerNames.RightIndex),
            new AllowableValueLine("03", FingerNames.RightMiddle),
            new AllowableValueLine("04", FingerNames.RightRing),
            new AllowableValueLine("05", FingerNames.RightLittle),
            new AllowableValueLine("06", FingerNames.LeftThumb),
            new AllowableValueLine("07", FingerNames.LeftIndex),
            new AllowableValueLine("08", FingerNames.LeftMiddle),
            new AllowableValueLine("09", FingerNames.LeftRing),
            new AllowableValueLine("10", FingerNames.LeftLittle),
            new AllowableValueLine("11", FingerNames.PlainRightThumb),
            new AllowableValueLine("12", FingerNames.PlainLeftThumb),
            new AllowableValueLine("13", FingerNames.PlainRightFour),
            new AllowableValueLine("14", FingerNames.PlainLeftFour),
            new AllowableValueLine("15", FingerNames.PlainBothThumbs),
            
        };

        AllowableValueCollection = rt;
    }
}
