/*
 * Euclidean distance between two System.Drawing points, squared in double, so (0,0) to (3,4) gives
 * 5.
 */
namespace CyvaTro.Photograph.Extensions
{
  using System;
  using System.Drawing;

  public static class PointFunctions
  {
    public static double Distance( this Point point1, Point point2 )
    {
      double a = point2.X - point1.X;
      var b = (double)point2.Y - point1.Y;

      return Math.Sqrt( a * a + b * b );
    }
  }
}
