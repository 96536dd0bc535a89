/*
 * Drives the scanner's finger and mode LEDs. Show first turns every LED off. Then, only when both
 * a position and a color are known, it lights the finger LED and the mode LED chosen from the
 * stored position.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Libraries.Suprema.Enums;
using CyvaTro.Libraries.Suprema.Sdk;

namespace CyvaTro.Libraries.Suprema.Services;

public class Lights(SupremaSdk suprema) : ILights
{
    private FingerPosition _fingerPosition;

    public void Show(FingerPosition fingerPosition, FingerColor fingerColor, bool blink = false)
    {
        _fingerPosition = fingerPosition;

        // Default state - all off
        suprema.SetFingerLed(FingerPosition.Unknown, FingerColor.Unknown);
        suprema.SetModeLed(LedMode.All, false);

        if (fingerColor != FingerColor.Unknown && _fingerPosition != FingerPosition.Unknown)
        {
            suprema.SetFingerLed(_fingerPosition, fingerColor);
            suprema.SetModeLed(LedMode, true);
        }
    }

    public void Clear() => Show(FingerPosition.Unknown, FingerColor.Unknown);

    /// <summary>
    /// A position that is neither a four-finger slap nor a thumb, including any single finger,
    /// selects the Roll mode LED.
    /// </summary>
    private LedMode LedMode => _fingerPosition switch
    {
        FingerPosition.PlainRightFour => LedMode.RightFourSLap,
        FingerPosition.PlainLeftFour => LedMode.LeftFourSlap,
        FingerPosition.LeftThumb or FingerPosition.RightThumb or FingerPosition.PlainBothThumbs => LedMode.TwoThumb,
        _ => LedMode.Roll
    };
}
