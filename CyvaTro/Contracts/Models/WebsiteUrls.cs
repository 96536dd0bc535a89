/*
 * Holds optional base addresses for the appointments site, the API, the admin site, the channeling
 * API and the scheduling API.
 */
namespace CyvaTro.Contracts.Models
{
    public class WebsiteUrls
    {
        public string? Appointments { get; set; }
        public string? Api { get; set; }
        public string? Admin { get; set; }
        public string? ChannelingApi { get; set; }
        public string? SchedulingApi { get; set; }
    }
}
