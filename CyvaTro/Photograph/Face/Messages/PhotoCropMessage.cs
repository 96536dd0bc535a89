/*
 * Empty message asking registered recipients to crop the photo.
 */
namespace CyvaTro.Photograph.Face.Messages {
  public class PhotoCropMessage { }
}
