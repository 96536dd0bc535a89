/*
 * Extracts a Name value from the fields of an EftsFile.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;

namespace CyvaTro.Abstract;

public interface IEftsFileDataParser
{
    Name ParseName(EftsFile eftsFile);
}
