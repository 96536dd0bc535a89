/*
 * An empty message type that carries no data, so receivers act on its type alone.
 */
namespace CyvaTro.Fingerprint.Messages
{
  public class FingerprintImportMessage
  {
  }
}
