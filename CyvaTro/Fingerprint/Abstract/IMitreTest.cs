/*
 * Contract for saving the event data of one captured fingerprint image.
 */
using CyvaTro.Fingerprint.Models;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IMitreTest
    {
        void Save(FingerprintCaptureEventArgs imageCaptured);
    }
}
