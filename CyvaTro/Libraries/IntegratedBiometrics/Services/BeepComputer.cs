using System.Media;
using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// Beeps through the computer, for scanners without a beeper.
/// </summary>
public class BeepComputer : IBeep
{
    /// <summary>
    /// Each outcome plays a different system sound, so the outcomes can be told apart without a
    /// scanner beeper.
    /// </summary>
    public void Fail() => SystemSounds.Hand.Play();

    public void Success() => SystemSounds.Beep.Play();

    public void Ok() => SystemSounds.Asterisk.Play();

    public void DeviceCommunicationBreak() => SystemSounds.Exclamation.Play();
}
