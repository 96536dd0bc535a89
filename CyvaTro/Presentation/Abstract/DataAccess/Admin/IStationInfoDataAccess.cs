using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  /// <summary>
  /// Station Information Contract
  /// </summary>
  public interface IStationInfoDataAccess
  {
    /// <summary>
    /// Task.  Sends the version information to the server
    /// </summary>
    /// <returns></returns>
    Task SendVersionInfoAsync();

    /// <summary>
    /// Task.  Gets the Etps api key and stores the key in the default http client.
    /// </summary>
    /// <returns>Task to be completed</returns>
    Task GetApiKeyAsync();

    /// <summary>
    /// Task.  Gets the Station settings and stores the settings in the database
    /// </summary>
    /// <returns>Task to be completed</returns>
    Task GetStationSettingsAsync();
  }
}
