/*
 * Detects a face as a nullable rectangle and analyzes a bitmap into text.
 */
namespace CyvaTro.Photograph.Face.Abstract {
  using System.Drawing;

  public interface IDetectFace {
    Rectangle? Detect(Bitmap bitmap);
    string Analyze(Bitmap bitmap);
  }
}
