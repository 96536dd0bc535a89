/*
 * Reports a station's location, architecture and version strings together with its StationType.
 */
namespace CyvaTro.Contracts.Models.Station
{
    public class StationInformation
    {
        public string? Location { get; set; }
        public string? Architecture { get; set; }
        public string? Version { get; set; }
        public StationType StationType { get; set; }
    }
}
