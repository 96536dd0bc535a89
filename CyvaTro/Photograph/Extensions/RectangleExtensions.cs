/*
 * Geometry helpers that give the integer centre of a rectangle and map an on-screen selection onto
 * a clipped pixel rectangle of an image displayed with uniform scaling.
 */
namespace CyvaTro.Photograph.Extensions
{
  using System.Drawing;

  public static class RectangleExtensions
  {
    public static Point Center( this Rectangle rect )
    {
      // Integer division truncates: Left 0 and Width 5 give a centre X of 2.
      return new( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2 );
    }

    /// <summary>
    /// Maps a target rectangle on screen to the pixels of the image shown at <paramref name="image"/>, clipped to the image.
    /// </summary>
    public static Rectangle ToImagePixels( this RectangleF target, RectangleF image, Size pixelSize )
    {
      // Display units per image pixel. This one width-based ratio scales both axes: an
      // 800-pixel-wide image drawn 400 wide gives 0.5, so a target X of 100 becomes 200.
      var ratio = image.Width / pixelSize.Width;

      var clipRect = target;
      clipRect.X = clipRect.X / ratio;
      clipRect.Y = clipRect.Y / ratio;
      clipRect.Width = clipRect.Width / ratio;
      clipRect.Height = clipRect.Height / ratio;

      // Removes the image's on-screen offset, converted to pixels, so that coordinates start at
      // the image's corner.
      clipRect.X = clipRect.X - image.X / ratio;
      clipRect.Y = clipRect.Y - image.Y / ratio;

      // A selection starting left of the image loses the overhang from its width before X is
      // pinned to 0.
      if( clipRect.X < 0f )
      {
        clipRect.Width += clipRect.X;
        clipRect.X = 0f;
      }

      if( clipRect.Y < 0f )
      {
        clipRect.Height += clipRect.Y;
        clipRect.Y = 0f;
      }

      // Trims any part that runs past the right or bottom edge of the image.
      if( clipRect.Right > pixelSize.Width )
      {
        clipRect.Width = pixelSize.Width - clipRect.X;
      }

      if( clipRect.Bottom > pixelSize.Height )
      {
        clipRect.Height = pixelSize.Height - clipRect.Y;
      }

      // The float-to-int casts truncate toward zero.
      return new Rectangle( (int) System.Math.Max( 0, clipRect.X ), (int) System.Math.Max( 0, clipRect.Y ),
        (int) clipRect.Width, (int) clipRect.Height );
    }
  }
}
