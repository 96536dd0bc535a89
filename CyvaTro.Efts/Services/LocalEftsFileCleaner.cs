/*
 * Provides a Clean method that makes no change to the file.
 */
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Services;

public sealed class LocalEftsFileCleaner : ILocalEftsFileCleaner
{
    public void Clean(EftsFile eftsFile)
    {
    }
}
