namespace CyvaTro.Fingerprint.Messages
{
  // ReSharper disable once ClassNeverInstantiated.Global
  public class FingerprintMoveNextMessage
  {
  }
}
