/*
 * Carries one survey rating: a category, an integer score and an optional free-text reason.
 */
using CyvaTro.Contracts.Enums;

namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentRating
    {
        public SurveyCategory Category { get; set; }
        public int Rating { get; set; }
        public string? Reason { get; set; }
    }
}
