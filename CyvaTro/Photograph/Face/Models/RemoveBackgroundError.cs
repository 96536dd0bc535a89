/*
 * Shape of the service's JSON error body: an "errors" list whose entries carry a "title".
 */
namespace CyvaTro.Photograph.Face.Models {
  using System.Collections.Generic;
  using System.Text.Json.Serialization;

  public class RemoveBackgroundError {
    [JsonPropertyName("errors")]
    public IEnumerable<Error> Errors { get; set; }

    public class Error {
      [JsonPropertyName("title")]
      public string Title { get; set; }
    }
  }
}
