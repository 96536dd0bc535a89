/*
 * Lights a finger position on the scanner by building one LED bit mask and sending it in a single
 * SDK call, which replaces whatever was lit before. GetFingers asks FingerName for up to four
 * slots of the position and keeps each distinct single finger once.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// The Kojak's finger lights: one group of bits (green, red, blue) per finger, right thumb first.
/// </summary>
public class LightsKojak(IntegratedBiometricsSdk scanner) : ILights
{
    private const int BitsPerFinger = 3;
    private const uint Green = 1, Red = 2, Blue = 4;

    public void Show(FingerPosition fingerPosition, FingerColor fingerColor, bool blink = false)
    {
        // Yellow and Amber light green and red together; any other colour gives 0, leaving the
        // chosen fingers dark.
        var color = fingerColor switch
        {
            FingerColor.Green => Green,
            FingerColor.Red => Red,
            FingerColor.Yellow or FingerColor.Amber => Green | Red,
            FingerColor.Blue => Blue,
            _ => 0u
        };

        uint mask = 0;
        foreach (var finger in GetFingers(fingerPosition))
        {
            // A finger with enum value n owns bits 3(n-1) to 3(n-1)+2: for n = 2, yellow (3)
            // becomes 3 << 3 = 24.
            mask |= color << ((int)finger - 1) * BitsPerFinger;
        }

        scanner.SetLeds(mask);
    }

    public void Clear() => scanner.SetLeds(0);

    /// <summary>
    /// The single fingers (RightThumb .. LeftLittle) a position takes.
    /// </summary>
    public static IEnumerable<FingerPosition> GetFingers(FingerPosition fingerPosition) =>
        Enumerable.Range(0, 4)
            .Select(i => FingerName.GetFingerPosition(fingerPosition, i))
            .Where(x => x >= FingerPosition.RightThumb && x <= FingerPosition.LeftLittle)
            .Distinct();
}
