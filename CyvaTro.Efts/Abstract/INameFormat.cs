/*
 * Renders a Name as text through a ToString overload that takes the Name.
 */
using CyvaTro.Efts.Classes;

namespace CyvaTro.Efts.Abstract
{
	public interface INameFormat
	{
		string ToString(Name name);
	}
}
