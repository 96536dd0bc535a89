/*
 * Right, Left or Both, with the implicit values 0, 1 and 2 in declaration order.
 */
namespace CyvaTro.Efts.Enums
{
	public enum Side
	{
		Right,

		Left,

		Both
	}
}
