using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Flurl.Http;

namespace CyvaTro.Extensions;

public static class FlurlExceptionExtensions
{
    /// <summary>
    /// The error the server answered: the "detail" (else "title") of a problem-details body, else the body, else the exception's message.
    /// </summary>
    public static async Task<string> GetResponseErrorAsync(this FlurlHttpException exception)
    {
        var body = await exception.GetResponseStringAsync();
        // There is no body to report, so fall back to the exception's own message.
        if (string.IsNullOrWhiteSpace(body))
        {
            return exception.Message;
        }
        try
        {
            // A JSON array or bare value is not a problem-details object, so the raw body is
            // returned.
            if (JsonNode.Parse(body) is JsonObject problem)
            {
                // A missing or null detail falls back to title. If both are absent, the whole body
                // is returned.
                return (string)(problem["detail"] ?? problem["title"]) ?? body;
            }
        }
        catch (System.Text.Json.JsonException)
        {
            // not JSON: the body is the message
        }
        catch (System.InvalidOperationException)
        {
            // detail/title not a string
        }
        return body;
    }
}
