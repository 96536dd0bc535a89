/*
 * Contract for a prompt with heading and message that returns bool, optionally naming one finger.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IDialogAcceptRetry
    {
        bool Show(FingercyvaTroner scanner, string heading, string message, FingerPosition? finger = null);
    }
}
