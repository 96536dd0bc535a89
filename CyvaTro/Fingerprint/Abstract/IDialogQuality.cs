/*
 * Contract for a per-finger prompt that returns bool and accepts optional segments (default null).
 * It also keeps a settable retry count and can clear the stored quality for a finger.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDialogQuality
    {
        int RetryAttempts { get; set; }

        bool Show(FingercyvaTroner scanner, string heading, string message, FingerPosition fingerPosition, FingerprintSegment[] segments = null);
        void ClearQuality(FingerPosition fingerPosition);
    }
}
