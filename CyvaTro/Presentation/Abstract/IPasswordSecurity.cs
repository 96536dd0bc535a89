using System.Security;

namespace CyvaTro.Presentation.Abstract {

  /// <summary>
  /// Password Security Interface.   This is used to provide an encrypted password for secure storage
  /// </summary>
  public interface IPasswordSecurity {

    /// <summary>
    /// Creates a new entropy byte array
    /// </summary>
    /// <returns></returns>
    byte[] CreateEntropy();

    /// <summary>
    /// Encrypts the given password and entropy and returns a byte array for stroage
    /// </summary>
    /// <returns>Encrypted Password</returns>
    byte[] EncryptPassword(SecureString secureString, byte[] entropy);

    /// <summary>
    /// Decrypts the password using the given entropy
    /// </summary>
    /// <param name="password">Encrypted password</param>
    /// <param name="passwordEntropy">Encrypted password entropy</param>
    /// <returns></returns>
    string DecryptPassword(string password, string passwordEntropy);

    /// <summary>
    /// Generates a string of the same exact length of the given password
    /// </summary>
    /// <param name="password">Password for generation</param>
    /// <param name="entropy">Optional Entropy provided</param>
    /// <returns></returns>
    string GenerateDummyPasswordExactLength(string password, string entropy = null);

    /// <summary>
    /// Encrypted password
    /// </summary>
    /// <param name="secureString">Secure string</param>
    /// <returns></returns>
    string EncryptPasswordUnsafe(SecureString secureString);

    /// <summary>
    /// Mask decrypted password
    /// </summary>
    /// <param name="encryptedPassword"></param>
    /// <returns></returns>
    string DecryptPasswordUnsafe(string encryptedPassword);
  }
}
