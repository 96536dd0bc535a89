using System.Drawing;


namespace CyvaTro.Extensions;
/// <summary>
/// The width is rounded down and X and Y are kept: a width of 203 becomes 200.
/// </summary>
public static class RectangleExtensions
{
    /// <summary>
    /// The rectangle with its width cut down to a multiple of 4 (the stride of the 8-bit images).
    /// </summary>
    public static Rectangle Stride4(this Rectangle rectangle) => new(rectangle.X, rectangle.Y, rectangle.Width / 4 * 4, rectangle.Height);
}
