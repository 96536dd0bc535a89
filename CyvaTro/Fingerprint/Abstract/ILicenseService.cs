/*
 * Contract for license work keyed by serial number: synchronous initialize and validate,
 * asynchronous update and Station lookup.
 */
using System.Threading.Tasks;
using CyvaTro.Models;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface ILicenseService
    {
        void Initialize();
        Task UpdateLicenseAsync(string serialNo);
        Task<Station> GetStationAsync(string serialNo);
        void Validate(string serialNo);
    }
}
