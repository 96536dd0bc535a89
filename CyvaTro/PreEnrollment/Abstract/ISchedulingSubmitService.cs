/*
 * Declares building a SubmitModel from an EftsFile with technician, station and merge flag, and
 * submitting an EftsFile for string results.
 */
using CyvaTro.Contracts.Models.Scheduling;
using CyvaTro.Efts;
using System.Threading.Tasks;

namespace CyvaTro.PreEnrollment.Abstract
{
    public interface ISchedulingSubmitService
    {
        Task<string[]> SubmitAsync(EftsFile eftsFile);
        SubmitModel CreateSubmitModel(EftsFile eftsFile, string technician, string stationId, bool isMerge = true);
    }
}
