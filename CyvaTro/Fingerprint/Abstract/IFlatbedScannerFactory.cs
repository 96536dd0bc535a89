/*
 * Contract that produces an IScanBase without arguments.
 */
namespace CyvaTro.Fingerprint.Abstract
{
    public interface IFlatbedScannerFactory
    {
        IScanBase Create();
    }
}
