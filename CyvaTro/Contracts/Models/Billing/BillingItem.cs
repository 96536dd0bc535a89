/*
 * A named billing line, with its quantity, price and total, carried as plain data.
 */
namespace CyvaTro.Contracts.Models.Billing
{
    public class BillingItem
    {
        public string? Name { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Total { get; set; }
    }
}
