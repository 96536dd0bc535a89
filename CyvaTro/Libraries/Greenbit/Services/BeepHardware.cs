/*
 * Implements IBeep by playing tones through GreenbitSdk.Sound; Fail, Success and
 * DeviceCommunicationBreak pass identical arguments (12, 2, 1), and only Ok differs.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.Greenbit.Sdk;

namespace CyvaTro.Libraries.Greenbit.Services;

public class BeepHardware : IBeep
{
    public void Fail()
    {
        GreenbitSdk.Sound(12, 2, 1);
    }

    public void Success()
    {
        GreenbitSdk.Sound(12, 2, 1);
    }

    public void Ok()
    {
        GreenbitSdk.Sound(12, 4, 2);
    }

    public void DeviceCommunicationBreak()
    {
        GreenbitSdk.Sound(12, 2, 1);
    }
}
