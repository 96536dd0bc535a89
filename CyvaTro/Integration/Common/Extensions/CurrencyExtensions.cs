/*
 * Formats a decimal as currency in a culture chosen from an ISO currency code; four codes are
 * mapped, and every other code, null included, falls back to en-US.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class CurrencyExtensions
{
    public static string FormatCurrency(this decimal amount, string currencyCode)
    {
        return string.Format(new System.Globalization.CultureInfo(GetCulture(currencyCode)), "{0:C}", amount);
    }

    public static string GetCulture(string currencyCode)
    {
        return currencyCode switch
        {
            "CAD" => "en-CA",
            "JPY" => "ja-JP",
            "PHP" => "fil-PH",
            "ZAR" => "en-ZA",
            _ => "en-US",
        };
    }
}
