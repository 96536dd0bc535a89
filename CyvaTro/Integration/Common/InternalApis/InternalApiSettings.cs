/*
 * Holds the internal API key; SectionName names its configuration section.
 */
namespace CyvaTro.Integration.Common.InternalApis;

public class InternalApiKeySettings
{
    public const string SectionName = "InternalApiKey";

    public string Key { get; set; } = string.Empty;
}
