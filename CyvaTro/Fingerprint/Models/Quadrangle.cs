/*
 * Immutable four-corner shape: the corners are set only through the constructor, and Offset and
 * Scale each return a new Quadrangle rather than changing this one.
 */
using System.Drawing;


namespace CyvaTro.Fingerprint.Models
{
  public class Quadrangle
  {
    /// <summary>
    /// Because the corners are get-only, this leaves all four points at (0,0) for good.
    /// </summary>
    public Quadrangle()
    {
    }
    /// <summary>
    /// Arguments run clockwise from the top-left corner: top-left, top-right, bottom-right, then
    /// bottom-left.
    /// </summary>
    public Quadrangle(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
    {
      TopLeft = new Point(x1, y1);
      TopRight = new Point(x2, y2);
      BottomRight = new Point(x3, y3);
      BottomLeft = new Point(x4, y4);
    }

    public Point TopLeft { get; }
    public Point TopRight { get; }
    public Point BottomRight { get; }
    public Point BottomLeft { get; }

    public Quadrangle Offset(Point offset)
    {
      return new Quadrangle(TopLeft.X + offset.X, TopLeft.Y + offset.Y,
                            TopRight.X + offset.X, TopRight.Y + offset.Y,
                            BottomRight.X + offset.X, BottomRight.Y + offset.Y,
                            BottomLeft.X + offset.X, BottomLeft.Y + offset.Y);
    }

    public Quadrangle Offset(int x, int y)
    {
      return new Quadrangle(TopLeft.X + x, TopLeft.Y + y,
                            TopRight.X + x, TopRight.Y + y,
                            BottomRight.X + x, BottomRight.Y + y,
                            BottomLeft.X + x, BottomLeft.Y + y);
    }

    /// <summary>
    /// Each coordinate is multiplied and cast to int, which truncates toward zero: with scale 0.5,
    /// (7, -3) becomes (3, -1), not (4, -2).
    /// </summary>
    public Quadrangle Scale(double scale)
    {
      return new Quadrangle((int)(TopLeft.X * scale), (int)(TopLeft.Y * scale),
                            (int)(TopRight.X * scale), (int)(TopRight.Y * scale),
                            (int)(BottomRight.X * scale), (int)(BottomRight.Y * scale),
                            (int)(BottomLeft.X * scale), (int)(BottomLeft.Y * scale));
    }
  }
}
