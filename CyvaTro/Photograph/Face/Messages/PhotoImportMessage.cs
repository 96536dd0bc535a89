/*
 * Message naming which FaceImageType a photo import concerns.
 */
namespace CyvaTro.Photograph.Face.Messages {
  using CyvaTro.Efts.Enums;

  public class PhotoImportMessage {
    public FaceImageType FaceImage { get; set; }
  }
}
