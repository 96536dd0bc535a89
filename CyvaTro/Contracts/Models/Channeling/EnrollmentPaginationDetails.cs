/*
 * Wraps one page of enrollment results with the total entity count and the index of the current
 * page position.
 */
namespace CyvaTro.Contracts.Models.Channeling
{
    public class EnrollmentPaginationDetails
    {
        public int TotalEntities { get; set; }
        public int CurrentIndex { get; set; }
        public EnrollmentResult[] Entities { get; set; }
    }
}
