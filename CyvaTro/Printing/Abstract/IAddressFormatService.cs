/*
 * Contract for rewriting the Nebraska state abbreviation in an address string.
 */
namespace CyvaTro.Printing.Abstract;
public interface IAddressFormatService
{
    string CorrectNebraskaStateAbbreviation(string address);
}
