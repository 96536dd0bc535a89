/*
 * Declares a public class with no members, deriving only from object.
 */
#pragma warning disable 0105

namespace CyvaTro.ImageProcessing.Native
{
	public class Histogram : object
	{
	}
}
#pragma warning restore 0105
