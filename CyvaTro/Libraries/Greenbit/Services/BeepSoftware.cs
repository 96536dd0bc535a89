/*
 * Implements IBeep with empty methods, so every beep request does nothing.
 */
using CyvaTro.Fingerprint.Abstract;

namespace CyvaTro.Libraries.Greenbit.Services;

public class BeepSoftware : IBeep
{
    public void Fail()
    {
    }

    public void Success()
    {
    }

    public void Ok()
    {
    }

    public void DeviceCommunicationBreak()
    {
    }
}
