/*
 * Records an activity, taken from EnrollmentActivity, against one enrollment, with the acting
 * user's optional email.
 */
using CyvaTro.Contracts.Enums.MyCard;
using System;

namespace CyvaTro.Contracts.Models.MyCard
{
    public class EnrollmentUpdateActivityRequest
    {
        public Guid EnrollmentId { get; set; }
        public string? UserEmail { get; set; }
        public EnrollmentActivity Activity { get; set; }
    }
}
