/*
 * Builds an EftsFile object from a raw byte array of file data.
 */
using CyvaTro.Efts;

namespace CyvaTro.Abstract;

public interface IEftsFileOpenService
{
    EftsFile Create(byte[] eftsData);
}
