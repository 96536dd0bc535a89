using System.Threading.Tasks;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Abstract
{

  /// <summary>
  /// Exporter Factory
  /// </summary>
  public interface IExporterFactory
  {
    /// <summary>
    /// Checks to see if the factory can export the exporters offline
    /// </summary>
    /// <param name="tot">TOT Type</param>
    /// <param name="ori">ORI Code</param>
    /// <param name="dai">DAI Code</param>
    /// <returns></returns>
    bool CanExportOffline(string tot, string ori, string dai);

    /// <summary>
    /// Gets an exporter (if any) for the given efts file.
    /// </summary>
    /// <param name="efts"></param>
    /// <returns></returns>
    Task<IEftsFileExporter> GetExporter(EftsFile efts);
  }
}
