/*
 * Declares four parameterless void notifications, one for each outcome an implementation must
 * signal.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IBeep
    {
        void Fail();

        void Success();

        void Ok();

        void DeviceCommunicationBreak();
    }
}
