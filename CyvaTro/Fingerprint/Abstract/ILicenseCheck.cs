/*
 * Asynchronous contract to initialize, with or without a serial number, and to check a scanner's
 * serial number.
 */
using System.Threading.Tasks;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ILicenseCheck
    {
        Task InitializeAsync();
        Task InitializeAsync(string serialNo);
        Task<bool> CheckScannerAsync(string serialNo);
    }
}
