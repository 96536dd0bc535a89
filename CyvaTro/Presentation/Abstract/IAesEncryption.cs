namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Contract for encrypting a string using Aes
  /// </summary>
  public interface IAesEncryption {

    /// <summary>
    /// Encrypts the given string
    /// </summary>
    /// <param name="value"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    string Encrypt(string value, string password);

    /// <summary>
    /// Decrypts the given string
    /// </summary>
    /// <param name="value"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    string Decrypt(string value, string password);
  }
}
