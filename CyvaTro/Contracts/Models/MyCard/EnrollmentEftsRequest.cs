/*
 * Requests EFTS output for one enrollment, optionally narrowed to client ids and tied to a user
 * email.
 */
using System;

namespace CyvaTro.Contracts.Models.MyCard
{
    public class EnrollmentEftsRequest
    {
        public Guid EnrollmentId { get; set; }
        public Guid[]? ClientIds { get; set; }
        public string? UserEmail { get; set; }
    }
}
