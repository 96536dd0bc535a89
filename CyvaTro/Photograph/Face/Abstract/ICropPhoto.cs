/*
 * Crops an image, given as bytes or a bitmap, to a rectangle.
 */
namespace CyvaTro.Photograph.Face.Abstract {
  using System.Drawing;

  public interface ICropPhoto {
    Bitmap Crop(byte[] imageData, Rectangle rectangle);

    Bitmap Crop(Bitmap bitmap, Rectangle rectangle);
  }
}
