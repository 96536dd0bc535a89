using System.Net;

namespace CyvaTro.Presentation.Models
{
  /// <summary>
  /// The reply of the EFTS upload endpoints.
  /// </summary>
  public class ImportResults
  {
    public HttpStatusCode StatusCode { get; set; }

    public string Message { get; set; }

    /// <summary>
    /// Errors comes straight from the reply and is passed on to SubmissionResult as received.
    /// </summary>
    public string[] Errors { get; set; }
  }
}
