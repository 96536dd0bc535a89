/*
 * Metadata contract that carries an integer Order value.
 */
namespace CyvaTro.Abstract;

public interface IOrderMetadata
{
    int Order { get; }
}
