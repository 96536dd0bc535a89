using System.Collections.Generic;

namespace CyvaTro.Presentation.Services.CreditCard;

    /// <summary>
    /// A card number rule of a brand: the number prefixes and the lengths it allows.
    /// </summary>
    internal class Rule
    {
        public List<string> Prefixes { get; set; } = new();
        public List<int> Lengths { get; set; } = new();
    }
