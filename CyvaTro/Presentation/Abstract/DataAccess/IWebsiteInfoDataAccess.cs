using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess
{
  /// <summary>
  /// Website Information Interface
  /// </summary>
  public interface IWebsiteInfoDataAccess
  {
    /// <summary>
    /// Task.  Initializes this website.  If no info is found, information will be automatically  be retrieved
    /// </summary>
    /// <returns></returns>
    Task InitAsync();

    /// <summary>
    /// Gets or sets the Api uri
    /// </summary>
    string Api { get; set; }

    /// <summary>
    /// Gets or sets the Apim uri
    /// </summary>
    string Apim { get; set; }

    /// <summary>
    /// Gets the Enrollment Apim uri
    /// </summary>
    string ApimEnrollment { get; }

    /// <summary>
    /// Gets the Efts/EBTS Apim uri
    /// </summary>
    string ApimEfts { get; }

    /// <summary>
    /// Gets the <see cref="ApimMyCard"/> base url used by My Card applications.
    /// </summary>
    string ApimMyCard { get; }

    /// <summary>
    /// Gets or sets the Appointment uri
    /// </summary>
    string Appointment { get; set; }

    /// <summary>
    /// Gets or sets the Channeling Api
    /// </summary>
    string ChannelingApi { get; set; }

    /// <summary>
    /// Determines if this API is running in development mode.
    /// </summary>
    bool IsDevelopment { get; }
  }
}
