/*
 * Contract whose ReadValidation method handles validation for a given EftsFile.
 */
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Abstract;

public interface IVerifyEftsFactory
{
    void ReadValidation(EftsFile efts);
}
