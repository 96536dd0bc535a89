using System;
using System.Text.Json.Serialization;

namespace CyvaTro.Presentation.Contracts
{
  /// <summary>
  /// The submission response contract
  /// </summary>
  public class SubmissionResponse
  {
    /// <summary>
    /// Received, in UTC
    /// </summary>
    [JsonPropertyName("dateTime")]
    public DateTime DateTime { get; set; }

    /// <summary>
    /// Submission Identifier
    /// </summary>
    [JsonPropertyName("submissionId")]
    public Guid SubmissionId { get; set; }

    /// <summary>
    /// The Enrollment identifier
    /// </summary>
    [JsonPropertyName("enrollmentId")]
    public Guid EnrollmentId { get; set; }

    /// <summary>
    /// The Transaction Control Number (TCN) associated with the request (searchable)
    /// </summary>
    [JsonPropertyName("tcn")]
    public string TCN { get; set; }

    /// <summary>
    /// The Type of Transction Control Number (TCR) (1.010) EFTS Field
    /// </summary>
    [JsonPropertyName("tcr")]
    public string TCR { get; set; }

    /// <summary>
    /// The Type of Transaction (TOT) (1.007) EFTS field
    /// </summary>
    [JsonPropertyName("tot")]
    public string TOT { get; set; }

    /// <summary>
    /// The Originating Agency Identifier (ORI) EFTS Field
    /// </summary>
    [JsonPropertyName("ori")]
    public string ORI { get; set; }

    /// <summary>
    /// The Destination Agency Identifier (DAI) EFTS Field
    /// </summary>
    [JsonPropertyName("dai")]
    public string DAI { get; set; }

    /// <summary>
    /// The OCA EFTS Field
    /// </summary>
    [JsonPropertyName("oca")]
    public string OCA { get; set; }
  }
}
