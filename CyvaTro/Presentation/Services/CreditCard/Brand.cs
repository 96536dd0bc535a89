/*
 * Two plain data holders for card brand detection: CardIdentification starts as invalid, with no
 * card type and "Unknown" brand and issuer, and BrandInfo pairs a brand's list of Rule objects
 * with a SkipLuhn flag.
 */
using CyvaTro.Presentation.Enums;
using System.Collections.Generic;

namespace CyvaTro.Presentation.Services.CreditCard;

    public class CardIdentification
    {
        public bool IsValid { get; set; } = false;
        public CreditCardType? CreditCardType { get; set; }
        public string BrandName { get; set; } = "Unknown";
        public string IssuerCategory { get; set; } = "Unknown";
    }

    internal class BrandInfo
    {
        /// <summary>
        /// Rules is created here, so a new BrandInfo never has a null rule list.
        /// </summary>
        public BrandInfo()
        {
            Rules = new();
            BrandName = "Unknown";
            SkipLuhn = false;
        }
        public List<Rule> Rules { get; set; }
        public string BrandName { get; set; }
        public bool SkipLuhn { get; set; }
    }
