/*
 * Gives access to the device that reads a licence's barcode text.
 */
namespace CyvaTro.DriversLicense.Abstract
{
    public interface IDriversLicenseFactory
    {
        IDriversLicenseReader DriversLicenseReader { get; }
    }
}
