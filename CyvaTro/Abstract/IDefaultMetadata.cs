/*
 * Read-only flag telling whether the implementing item is the default one.
 */
namespace CyvaTro.Abstract;

public interface IDefaultMetadata
{
    bool IsDefault { get; }
}
