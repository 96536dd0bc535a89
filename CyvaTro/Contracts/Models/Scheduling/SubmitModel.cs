/*
 * Carries an EFTS file submission for an appointment, with the technician and station that sent
 * it.
 */
namespace CyvaTro.Contracts.Models.Scheduling
{
    public class SubmitModel
    {
        public string? AppointmentId { get; set; }
        public byte[]? EftsFile { get; set; }
        /// <summary>
        /// Starts true and ManualSubmit starts false, so senders that omit them get a merged,
        /// non-manual submission.
        /// </summary>
        public bool IsMerge { get; set; } = true;
        public string? Technician { get; set; }
        public string? StationId { get; set; }
        public bool ManualSubmit { get; set; } = false;
    }
}
