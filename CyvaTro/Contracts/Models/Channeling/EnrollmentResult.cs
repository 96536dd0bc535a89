/*
 * One channeling enrollment entry: its identifier, reference, person's name, timestamp and status,
 * taken from the contracts' status enum.
 */
using System;
using CyvaTro.Contracts.Enums;

namespace CyvaTro.Contracts.Models.Channeling
{
    public class EnrollmentResult
    {
        public Guid EnrollmentId { get; set; }
        public string? ReferenceId { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public DateTime DateTime { get; set; }
        public EnrollmentStatus Status { get; set; }
    }
}
