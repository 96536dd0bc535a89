/*
 * Models a price-list line whose tax and totals are computed on read: SalesTax applies only when
 * both the item and the state are taxable, Price adds that tax to Amount, and LinePrice multiplies
 * Price by Quantity. Changing Amount, TaxRate, Quantity or either taxable flag changes every
 * derived value at once.
 */
using System.Diagnostics;

namespace CyvaTro.Contracts.Models.Prices
{
    [DebuggerDisplay("{Name}: {Price}")]
    public class PriceItem
    {
        public PriceItem() { }
        public PriceItem(bool isPriceListItemTaxable, bool isTaxedState, decimal taxRate, string name, int quantity, decimal amount, int priceId)
        {
            this.IsPricelistItemTaxable = isPriceListItemTaxable;
            this.IsTaxedState = isTaxedState;
            this.TaxRate = taxRate;
            this.Name = name;
            this.Quantity = quantity;
            this.PriceId = priceId;
            this.Amount = amount;
        }

        /// <summary>
        /// Omits quantity, which then stays at its initializer value of 1.
        /// </summary>
        public PriceItem(bool isPriceListItemTaxable, bool isTaxedState, decimal taxRate, string name, decimal amount, int priceId)
        {
            this.IsPricelistItemTaxable = isPriceListItemTaxable;
            this.IsTaxedState = isTaxedState;
            this.TaxRate = taxRate;
            this.Name = name;
            this.Amount = amount;
            this.PriceId = priceId;
        }

        public string? Name { get; set; }

        /// <summary>
        /// Appends the quantity only above 1, e.g. Name "Card" with Quantity 3 gives "Card (Qty
        /// 3)", while Quantity 1 gives just "Card".
        /// </summary>
        public string EmailDisplayName => Name + (Quantity > 1 ? $" (Qty {Quantity})" : "");

        public int Quantity { get; set; } = 1;

        public bool Display { get; set; } = true;

        public decimal Amount { get; set; }

        public decimal Price => Amount + SalesTax;

        /// <summary>
        /// TaxRate is used as a fraction: Amount 10 with TaxRate 0.08 gives 0.80 tax when
        /// IsTaxable, and 0 otherwise.
        /// </summary>
        public decimal SalesTax => IsTaxable ? Amount * TaxRate : 0;

        public int PriceId { get; set; }

        public decimal TaxRate { get; set; }

        public bool IsPricelistItemTaxable { get; set; }

        public bool IsTaxedState { get; set; }

        public bool IsTaxable => IsPricelistItemTaxable && IsTaxedState;

        /// <summary>
        /// Continuing that example, Price is 10.80, and Quantity 2 gives a LinePrice of 21.60.
        /// </summary>
        public decimal LinePrice => Price * Quantity;

        /// <summary>
        /// Formats the untaxed amount times quantity, so it leaves out tax while LinePriceText
        /// includes it; "C02" uses the current culture's currency symbol with two decimals, e.g. 20
        /// shows as $20.00 under en-US.
        /// </summary>
        public string PriceText => (Amount * Quantity).ToString("C02");

        public string LinePriceText => LinePrice.ToString("C02");
    }
}
