/*
 * A message with no data: its type alone is the signal.
 */
namespace CyvaTro.Messages {
  public class RefreshPhotoMessage { }
}
