/*
 * Groups the ratings submitted for one appointment, identified by its string id.
 */
namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentSurvey
    {
        public string AppointmentId { get; set; }
        public AppointmentRating[] Ratings { get; set; }
    }
}
