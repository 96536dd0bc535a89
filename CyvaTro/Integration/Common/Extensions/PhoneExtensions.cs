/*
 * Prefixes a phone number with a country code and a space unless it already starts with '+'. For
 * example, "5551234" with "+1" gives "+1 5551234", and null or empty input gives an empty string.
 */
namespace CyvaTro.Integration.Common.Extensions;

public static class PhoneExtensions
{
    public static string AddCountryCode(this string phoneNumber, string countryCode)
    {
        if (string.IsNullOrEmpty(phoneNumber))
        {
            return string.Empty;
        }

        if(phoneNumber.StartsWith('+'))
        {
            return phoneNumber;
        }

        return countryCode + " " + phoneNumber;
    }
}
