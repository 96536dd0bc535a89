/*
 * Finds a face in image bytes or a bitmap, returning a Bitmap.
 */
namespace CyvaTro.Photograph.Face.Abstract {
  using System.Drawing;

  public interface ICropFace {
    Bitmap Find(byte[] bytes);
    Bitmap Find(Bitmap bitmap);
  }
}
