namespace CyvaTro.Integration.Common.Models;

/// <summary>
/// The "DevelopmentApim" configuration section: the API gateway used while developing.
/// </summary>
public class DevelopmentApimSettings
{
    /// <summary>
    /// Each property stays null unless configuration supplies it.
    /// </summary>
    public string? Url { get; set; }

    public string? Header { get; set; }

    public string? ApiKey { get; set; }
}
