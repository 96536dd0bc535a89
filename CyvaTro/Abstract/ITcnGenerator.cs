/*
 * Contract whose Generate method returns a TCN string computed from an EftsFile.
 */
using CyvaTro.Efts;

namespace CyvaTro.Abstract
{
    public interface ITcnGenerator
    {
        string Generate(EftsFile eftsFile);
    }
}
