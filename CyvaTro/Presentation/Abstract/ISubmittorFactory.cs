using System.Threading.Tasks;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Abstract
{

  /// <summary>
  /// Submittor Factory
  /// </summary>
  public interface ISubmittorFactory
  {
    /// <summary>
    /// Checks to see if the factory can export the submittors offline
    /// </summary>
    /// <param name="tot">TOT Type</param>
    /// <param name="ori">ORI Code</param>
    /// <param name="dai">DAI Code</param>
    /// <returns></returns>
    bool CanSubmitOffline(string tot, string ori, string dai);

    /// <summary>
    /// Gets an submittor (if any) for the given efts file.
    /// </summary>
    /// <param name="efts">EFTS File</param>
    /// <returns></returns>
    Task<IEftsFileSubmittor> GetSubmittor(EftsFile efts);
  }
}
