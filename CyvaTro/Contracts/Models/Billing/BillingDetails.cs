/*
 * Holds billing totals alongside optional lists of charge and expense items; the totals are plain
 * settable values, so nothing here computes them from the lists and the sender must keep them
 * consistent.
 */
using System.Collections.Generic;

namespace CyvaTro.Contracts.Models.Billing
{
    public class BillingDetails
    {
        public List<BillingItem>? Charges { get; set; }
        public List<BillingItem>? Expenses { get; set; }
        public decimal? TaxRate { get; set; }
        public decimal Quantity { get; set; }
        public decimal SubTotal { get; set; }
        public decimal SalesTax { get; set; }
        public decimal ChargeTotal { get; set; }
        public decimal ExpenseTotal { get; set; }
    }
}
