/*
 * Two values tell fingerprint capture apart: LiveScan and CardScan.
 */
namespace CyvaTro.Contracts.Enums;

public enum FingerprintCaptureType
{
    LiveScan,
    CardScan
}
