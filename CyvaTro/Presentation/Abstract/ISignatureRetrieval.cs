/*
 * Contract to get and set signature bytes by user name, and to reset them.
 */
namespace CyvaTro.Presentation.Abstract {
  public interface ISignatureRetrieval {
    byte[] GetSignature(string userName);
    void SetSignature(string userName, byte[] signature);
    void ResetSignature();
  }
}
