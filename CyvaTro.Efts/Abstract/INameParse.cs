/*
 * Parses text into a Name, the reverse direction of INameFormat.
 */
using CyvaTro.Efts.Classes;

namespace CyvaTro.Efts.Abstract
{
	public interface INameParse
	{
		Name Parse(string text);
	}
}
