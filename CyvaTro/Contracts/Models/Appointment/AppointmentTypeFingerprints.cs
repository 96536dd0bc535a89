/*
 * Pairs a short record type with a FingerprintType and a FingerprintCaptureType value, so each
 * record type states which prints are taken and how.
 */
using CyvaTro.Contracts.Enums;

namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentTypeFingerprints
    {
        public short RecordType { get; set; }
        public FingerprintType FingerprintType { get; set; }
        public FingerprintCaptureType FingerprintCaptureType { get; set; }
    }
}
