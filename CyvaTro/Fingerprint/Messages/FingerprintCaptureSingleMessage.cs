/*
 * An empty sealed message type that is acted on by its type alone.
 */
namespace CyvaTro.Fingerprint.Messages
{
  public sealed class FingerprintCaptureSingleMessage
  {
  }
}
