/*
 * Holds fingerprint-capture state for the current transaction as a single shared MEF part,
 * alongside the imported EFTS file. Clear closes the current file, then opens a new one for the
 * first enrollment mode of a new Kiosk and waits for it before resetting the capture flags.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Enums;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.EnrollmentTypes;
using CyvaTro.Lite.Models;
using CyvaTro.Models;
using System.ComponentModel.Composition;
using System.Linq;

namespace CyvaTro.Lite.Stores
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ServiceStore : IServiceStore
    {
        [Import]
        public CyvaTro.Abstract.IEftsFileInfo EftsFileInfo { get; set; }

        public FingerPosition? SingleFinger { get; set; }
        public CaptureProfile? CaptureProfile { get; set; }
        public bool FingerprintsCaptured { get; set; }
        public bool ServiceStarted { get; set; }
        public bool SkipCapture { get; set; }
        public TransitionDirection? TransitionDirection { get; set; }
        public string TransactionType { get; set; }

        public void Clear()
        {
            EftsFileInfo.Close();
            // Wait blocks the calling thread until New finishes, and any failure surfaces as an
            // AggregateException; First throws if the Kiosk has no enrollment modes.
            EftsFileInfo.New(new Kiosk().EnrollmentModes.First()).Wait();
            SingleFinger = default;
            CaptureProfile = default;
            FingerprintsCaptured = default;
            ServiceStarted = default;
            SkipCapture = default;
            TransitionDirection = default;
            TransactionType = default;
        }
    }
}
