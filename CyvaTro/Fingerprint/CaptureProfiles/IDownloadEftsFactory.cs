/*
 * Contract for a factory whose Create method returns an EFTS file download data access.
 */
using CyvaTro.Presentation.Abstract.DataAccess;

namespace CyvaTro.Fingerprint.CaptureProfiles
{
  public interface IDownloadEftsFactory
  {
    IEftsFileDownloadDataAccess Create();
  }
}
