/*
 * Read-only flag telling whether encryption applies to the implementing item.
 */
namespace CyvaTro.Abstract;

public interface IEncryptionMetadata
{
    bool Encryption { get; }
}
