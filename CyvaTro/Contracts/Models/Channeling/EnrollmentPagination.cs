namespace CyvaTro.Contracts.Models.Channeling
{
    /// <summary>
    /// A page request for the channeling enrollments (answered by <see cref="EnrollmentPaginationDetails"/>).
    /// </summary>
    public class EnrollmentPagination
    {
        /// <summary>
        /// Index and Count default to 0; Search may be null.
        /// </summary>
        public int Index { get; set; }
        public int Count { get; set; }
        public string? Search { get; set; }
    }
}
