/*
 * Finds a card's brand by comparing the number's leading digits with each brand's prefixes and
 * prefix ranges, and takes the first brand that matches. DetectCard marks any prefix match as
 * valid. DetectCardFull keeps the brand found but recomputes validity from the brand's allowed
 * lengths and, unless the brand skips it, the Luhn checksum.
 */
using System.Collections.Generic;
using System.Linq;
using CyvaTro.Presentation.Abstract.Payments;
using CyvaTro.Presentation.Enums;

namespace CyvaTro.Presentation.Services.CreditCard;

    /// <summary>
    /// Identifies a card's brand from its bin ranges (number prefixes) and, in full, its length and Luhn check digit.
    /// </summary>
    public class CreditCardTypeService : ICreditCardTypeService
    {
        /// <summary>
        /// Keyed by brand so that DetectCardFull can look up the rules of the brand that DetectCard
        /// found.
        /// </summary>
        private static readonly Dictionary<CreditCardType, BrandInfo> Brands = new()
        {
            [CreditCardType.Visa] = Brand("Visa", new[] { "4" }, 13, 16, 19),
            [CreditCardType.MasterCard] = Brand("MasterCard", new[] { "51", "52", "53", "54", "55", "2221-2720" }, 16),
            [CreditCardType.AmericanExpress] = Brand("American Express", new[] { "34", "37" }, 15),
            [CreditCardType.Discover] = Brand("Discover", new[] { "6011", "644-649", "65", "622126-622925" }, 16, 17, 18, 19),
            [CreditCardType.DinersClub] = Brand("Diners Club", new[] { "36", "38", "39", "300-305", "3095" }, 14, 16, 19),
            [CreditCardType.Jcb] = Brand("JCB", new[] { "3528-3589" }, 16, 17, 18, 19),
        };

        public CardIdentification DetectCard(string cardNumber)
        {
            var brand = Brands.FirstOrDefault(x => x.Value.Rules.Any(r => r.Prefixes.Any(p => Matches(cardNumber, p))));
            // FirstOrDefault on a dictionary gives a default pair whose Value is null when no
            // prefix matches, which is why Value is tested here.
            return brand.Value == null
                ? new CardIdentification()
                : new CardIdentification { CreditCardType = brand.Key, BrandName = brand.Value.BrandName, IsValid = true };
        }

        public CardIdentification DetectCardFull(string cardNumber)
        {
            var card = DetectCard(cardNumber);
            // Example: 4111111111111111 matches Visa through prefix 4, its length 16 is allowed,
            // and its Luhn sum is 30, so it stays valid.
            if (card.CreditCardType is { } type)
                card.IsValid = Brands[type].Rules.Any(r => r.Lengths.Contains(cardNumber.Length)) && (Brands[type].SkipLuhn || PassesLuhn(cardNumber));
            return card;
        }

        /// <summary>
        /// Each brand gets a single rule that pairs all of its prefixes with all of its lengths.
        /// </summary>
        private static BrandInfo Brand(string name, string[] prefixes, params int[] lengths) =>
            new() { BrandName = name, Rules = { new Rule { Prefixes = prefixes.ToList(), Lengths = lengths.ToList() } } };

        // A prefix is "digits" or a range "low-high" of prefixes of the same length.
        private static bool Matches(string number, string prefix)
        {
            var range = prefix.Split('-');
            var length = range[0].Length;
            // Only as many leading digits as the low bound has are compared. Example: for
            // 2221-2720, a number starting 2300 gives head 2300, inside the range. Non-digit
            // leading characters fail TryParse and count as no match.
            if (number.Length < length || !long.TryParse(number[..length], out var head))
                return false;
            return range.Length == 1 ? head == long.Parse(range[0]) : head >= long.Parse(range[0]) && head <= long.Parse(range[1]);
        }

        private static bool PassesLuhn(string number)
        {
            // Any non-digit character, including a space or dash, fails the check.
            if (!number.All(char.IsDigit))
                return false;
            var sum = 0;
            // Walks left from the check digit. Every second digit (n odd) is doubled, and a result
            // above 9 loses 9, which equals adding its two digits: 7 doubles to 14 and counts as
            // 5.
            for (int i = number.Length - 1, n = 0; i >= 0; i--, n++)
            {
                var digit = number[i] - '0';
                if (n % 2 == 1 && (digit *= 2) > 9)
                    digit -= 9;
                sum += digit;
            }
            return sum % 10 == 0;
        }
    }
