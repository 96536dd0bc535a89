/*
 * Plain request data naming a station, a person, a client and a TCN, with a quantity to charge.
 */
namespace CyvaTro.Contracts.Models.Billing
{
    public class ClientChargeRequest
    {
        public string? StationId { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public short Quantity { get; set; }
        public int? ClientId { get; set; }
        public string? TCN { get; set; }
    }
}
