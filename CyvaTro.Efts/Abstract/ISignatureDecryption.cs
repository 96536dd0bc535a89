/*
 * Turns an encrypted signature string into its decrypted bytes.
 */
namespace CyvaTro.Efts.Abstract
{
	public interface ISignatureDecryption
	{
		byte[] Decrypt(string encryptedSignature);
	}
}
