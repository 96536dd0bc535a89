/*
 * Describes photograph capture for an appointment type: its record type, whether to capture, a
 * profile level, whether it is required and an optional format.
 */
namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentTypePhotograph
    {
        public string Id { get; set; }
        public short RecordType { get; set; }
        public bool Capture { get; set; }
        public short ProfileLevel { get; set; }
        public bool IsRequired { get; set; }
        public string? Format { get; set; }
    }
}
