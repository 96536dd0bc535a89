/*
 * Reads the EXIF Orientation tag of a System.Drawing image and rotates or flips the image in place
 * so that it displays upright. Images without the tag are left untouched.
 */
namespace CyvaTro.Photograph.Extensions
{
  using System;
  using System.Drawing;
  using System.Linq;

  public static class ImageExtensions
  {
    private const int ExifOrientationId = 0x0112;  //274

    public static void ExifRotate(this Image img)
    {
      if( !img.PropertyIdList.Contains( ExifOrientationId ) )
        return;

      var prop = img.GetPropertyItem( ExifOrientationId );

      var orientation = BitConverter.ToUInt16( prop.Value, 0 );

      var rotateFlipType = RotateFlipType.RotateNoneFlipNone;
      if( orientation == 3 || orientation == 4 )
      {
        rotateFlipType = RotateFlipType.Rotate180FlipNone;
      }
      else if( orientation == 5 || orientation == 6 )
      {
        rotateFlipType = RotateFlipType.Rotate90FlipNone;
      }
      else if( orientation == 7 || orientation == 8 )
      {
        rotateFlipType = RotateFlipType.Rotate270FlipNone;
      }

      // Orientations 2, 4, 5 and 7 are mirrored, so FlipX is OR-ed onto the rotation. For example,
      // 5 gives Rotate90FlipNone (1) | RotateNoneFlipX (4) = Rotate90FlipX (5).
      if( orientation == 2 || orientation == 4 || orientation == 5 || orientation == 7 )
        rotateFlipType |= RotateFlipType.RotateNoneFlipX;

      // Orientation 1, and any value outside 2–8, leaves the image unchanged.
      if( rotateFlipType != RotateFlipType.RotateNoneFlipNone )
        img.RotateFlip( rotateFlipType );
    }
  }
}
