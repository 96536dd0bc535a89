/*
 * Per-finger quality prompt whose Show returns a nullable bool, so a third outcome besides true
 * and false exists. IsValid and ClearQuality also work per finger.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IOverrideQualityDialog
    {
        bool IsValid(FingerPosition fingerPosition);
        bool? Show(FingercyvaTroner scanner, string heading, string message, FingerPosition fingerPosition, FingerprintSegment[] segments);
        void ClearQuality(FingerPosition fingerPosition);
    }
}
