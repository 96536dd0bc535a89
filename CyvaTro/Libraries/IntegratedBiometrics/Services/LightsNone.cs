/*
 * Satisfies ILights with no effect: Show and Clear return at once, whatever they are given.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Enums;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// For scanners without finger lights.
/// </summary>
public class LightsNone : ILights
{
    public void Show(FingerPosition fingerPosition, FingerColor fingerColor, bool blink = false)
    {
    }

    public void Clear()
    {
    }
}
