/*
 * Maps beep feedback to SDK patterns: Success sounds Pattern1, Fail and Ok both sound Pattern2,
 * and DeviceCommunicationBreak makes no sound.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.Suprema.Enums;
using CyvaTro.Libraries.Suprema.Sdk;

namespace CyvaTro.Libraries.Suprema.Services;

public class Beep(SupremaSdk suprema) : IBeep
{
    public void Fail() => suprema.Beep(BeepPattern.Pattern2);

    public void Success() => suprema.Beep(BeepPattern.Pattern1);

    public void Ok() => suprema.Beep(BeepPattern.Pattern2);

    public void DeviceCommunicationBreak()
    {
    }
}
