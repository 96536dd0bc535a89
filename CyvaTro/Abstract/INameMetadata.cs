/*
 * Metadata contract that exposes a single string Name property.
 */
namespace CyvaTro.Abstract
{
    public interface INameMetadata
    {
        string Name { get; }
    }
}
