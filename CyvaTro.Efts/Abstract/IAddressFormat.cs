/*
 * Renders an Address as text; this ToString is an overload that takes the Address and does not
 * override object.ToString.
 */
using CyvaTro.Efts.Classes;

namespace CyvaTro.Efts.Abstract
{
	public interface IAddressFormat
	{
		string ToString(Address address);
	}
}
