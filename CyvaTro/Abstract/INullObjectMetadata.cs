/*
 * Metadata contract whose IsNullObject flag marks an implementation as a null object.
 */
namespace CyvaTro.Abstract;

public interface INullObjectMetadata
{
    bool IsNullObject { get; }
}
