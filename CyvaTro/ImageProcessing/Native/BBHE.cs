/*
 * Declares a public class with no fields, properties or methods.
 */
#pragma warning disable 0105

namespace CyvaTro.ImageProcessing.Native
{
	public class BBHE : object
	{
	}
}
#pragma warning restore 0105
