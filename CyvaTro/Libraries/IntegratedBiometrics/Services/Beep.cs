/*
 * Plays feedback on the scanner's own beeper through the SDK wrapper, whose exceptions pass
 * straight through; Fail uses a repeating pattern, Success and Ok the generic one, and a
 * communication break plays nothing.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;
using IBscanUltimate.DLL;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// The scanner's own beeper (Kojak).
/// </summary>
public class Beep(IntegratedBiometricsSdk scanner) : IBeep
{
    public void Fail() => scanner.SetBeeper(IBSU_BeepPattern.REPEAT, 0, 4);

    public void Success() => scanner.SetBeeper(IBSU_BeepPattern.GENERIC, 2, 4);

    public void Ok() => scanner.SetBeeper(IBSU_BeepPattern.GENERIC, 1, 2);

    public void DeviceCommunicationBreak()
    {
    }
}
