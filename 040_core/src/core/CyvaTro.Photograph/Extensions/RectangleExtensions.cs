namespace CyvaTro.Photograph.Extensions
{
  using System.Drawing;

  public static class RectangleExtensions
  {
    public static Point Center( this Rectangle rect )
    {
      return new( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2 );
    }
  }
}
