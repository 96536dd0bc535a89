/*
 * Describes fingerprint capture for an appointment type: a record type, whether flats or flats
 * with rolls are captured, and an optional format.
 */
namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentTypeFingerprint
    {
        public string Id { get; set; }
        public short RecordType { get; set; }
        public bool CaptureFlats { get; set; }
        public bool CaptureFlatsAndRolls { get; set; }
        public string? Format { get; set; }
    }
}
