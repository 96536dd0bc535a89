/*
 * Message naming which FaceImageType a photo capture concerns.
 */
namespace CyvaTro.Photograph.Face.Messages {
  using CyvaTro.Efts.Enums;

  public class PhotoCaptureMessage {
    public FaceImageType FaceImage { get; set; }
  }
}
