/*
 * Parses text into an Address, the reverse direction of IAddressFormat.
 */
using CyvaTro.Efts.Classes;

namespace CyvaTro.Efts.Abstract
{
	public interface IAddressParse
	{
		Address Parse(string text);
	}
}
