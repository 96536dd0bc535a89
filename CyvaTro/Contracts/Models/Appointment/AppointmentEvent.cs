/*
 * Holds one status entry for an appointment, together with an optional user name and an optional
 * time.
 */
using CyvaTro.Contracts.Enums;
using System;

namespace CyvaTro.Contracts.Models.Appointment
{
    public class AppointmentEvent
    {
        public AppointmentStatus AppointmentStatus { get; set; }
        public string? UserName { get; set; }
        public DateTime? DateTime { get; set; }
    }
}
