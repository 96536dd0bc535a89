/*
 * Carries one price line as a JSON shape: each property maps to a fixed camelCase name through
 * JsonPropertyName, and values such as Price, LinePrice and their text forms are plain settable
 * properties, filled by whoever builds the object rather than computed here.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace CyvaTro.Contracts.Models.Billing
{
    [DebuggerDisplay("{Name}: {Price}")]
    public class PriceItem
    {
        public PriceItem() { }
        public PriceItem(string name, int quantity, decimal taxable, decimal nonTaxable = 0)
        {
            this.Name = name;
            this.Quantity = quantity;
            this.Taxable = taxable;
            this.NonTaxable = nonTaxable;
        }

        /// <summary>
        /// Leaves Quantity at its initializer value of 1; NonTaxable is 0 when omitted.
        /// </summary>
        public PriceItem(string name, decimal taxable, decimal nonTaxable = 0)
        {
            this.Name = name;
            this.Taxable = taxable;
            this.NonTaxable = nonTaxable;
        }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("emailDisplayName")]
        public string? EmailDisplayName { get; set; }

        /// <summary>
        /// The initializer gives 1 for the parameterless constructor and for the constructor
        /// without a quantity, and JSON lacking "quantity" also keeps 1.
        /// </summary>
        [JsonPropertyName("quantity")]
        public int Quantity { get; set; } = 1;

        [JsonPropertyName("taxable")]
        public decimal Taxable { get; set; }

        [JsonPropertyName("nonTaxable")]
        public decimal NonTaxable { get; set; }

        /// <summary>
        /// True unless set otherwise, including after deserializing JSON that has no "display" key.
        /// </summary>
        [JsonPropertyName("display")]
        public bool Display { get; set; } = true;

        [JsonPropertyName("price")]
        public decimal Price { get; set; }

        [JsonPropertyName("linePrice")]
        public decimal LinePrice { get; set; }

        [JsonPropertyName("priceText")]
        public string? PriceText { get; set; }

        [JsonPropertyName("linePriceText")]
        public string? LinePriceText { get; set; }
    }
}
