/*
 * Summarizes one shipping option: its method, description, priority text and a decimal total.
 */
namespace CyvaTro.Contracts.Models.Shipping
{
    public class ShippingSummary
    {
        public string? ShippingMethod { get; set; }
        public string? Description { get; set; }
        public string? Priority { get; set; }
        public decimal Total { get; set; }
    }
}
