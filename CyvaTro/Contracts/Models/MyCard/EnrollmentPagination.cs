/*
 * Describes one enrollment row in a paged listing, nesting the applicant and, inside it, the
 * applicant's client as optional sub-objects so a single row carries all three levels.
 */
using System;

namespace CyvaTro.Contracts.Models.MyCard
{
    public class EnrollmentPagination
    {
        public Guid EnrollmentId { get; set; }
        public DateTime DateTime { get; set; }
        public string? EnrollmentStatus { get; set; }
        public string? EnrollmentType { get; set; }
        public string? ReferenceId { get; set; }
        public ApplicantPagination? Applicant { get; set; }

        /// <summary>
        /// Nested inside EnrollmentPagination, so code outside refers to it as
        /// EnrollmentPagination.ApplicantPagination.
        /// </summary>
        public class ApplicantPagination
        {
            public Guid ApplicantId { get; set; }
            public string? FirstName { get; set; }
            public string? MiddleName { get; set; }
            public string? LastName { get; set; }
            public string? Email { get; set; }
            public ClientPagination? Client { get; set; }

            /// <summary>
            /// Nested one level further, so its full name is
            /// EnrollmentPagination.ApplicantPagination.ClientPagination.
            /// </summary>
            public class ClientPagination
            {
                public Guid ClientId { get; set; }
                public string? Name { get; set; }
            }
        }
    }
}
