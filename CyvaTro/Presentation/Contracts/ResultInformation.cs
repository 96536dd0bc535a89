using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CyvaTro.Presentation.Contracts
{
  /// <summary>
  /// Deserialized with System.Text.Json; any member absent from the JSON stays null, so check
  /// collections before iterating them.
  /// </summary>
  public class ResultInformation
  {
    /// <summary>
    /// If there are general data processing issues, a message will be listed here where light should be shed
    /// </summary>
    [JsonPropertyName("message")]
    public string Message { get; set; }

    /// <summary>
    /// If there are EFTS check errors, they will be listed here where light should be shed
    /// </summary>
    [JsonPropertyName("resultErrors")]
    public ICollection<ResultError> ResultErrors { get; set; }

    /// <summary>
    /// If there are detailed informaiton records that are returned, typicall used to identify id records on quick poll checks
    /// </summary>
    [JsonPropertyName("resultDetails")]
    public ICollection<ResultDetails> ResultDetails { get; set; }
  }

  /// <summary>
  /// One mnemonic and value pair from the resultDetails array.
  /// </summary>
  public class ResultDetails
  {
    /// <summary>
    /// Record Mnemonic
    /// </summary>
    [JsonPropertyName("mnemonic")]
    public string Mnemonic { get; set; }

    /// <summary>
    /// Record Value (1.03)
    /// </summary>
    [JsonPropertyName("value")]
    public string Value { get; set; }
  }

  /// <summary>
  /// One entry of the resultErrors array, pairing a field code with its description.
  /// </summary>
  public class ResultError
  {
    /// <summary>
    /// Field Identifier (ex: 1.03)
    /// </summary>
    [JsonPropertyName("code")]
    public string Code { get; set; }

    /// <summary>
    /// Description of problem
    /// </summary>
    [JsonPropertyName("description")]
    public string Description { get; set; }
  }
}
