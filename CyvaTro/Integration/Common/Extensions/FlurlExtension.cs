/*
 * Turns failed Flurl calls and responses into readable error strings, and adds helpers for
 * relaying files, sending JSON Patch diffs and allowing statuses given as HttpStatusCode. The
 * error readers return XML bodies raw, then try to read the body as ProblemDetails and use its
 * GetError result, and otherwise fall back to the raw body under a heading line or to a generic
 * message. The patch helpers diff an original object against a current one with
 * JsonPatchDocumentGenerator and send the result as a PATCH with the json-patch content type.
 */
using System.Net;
using System.Text.Json;
using Flurl.Http;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.AspNetCore.Mvc;
using CyvaTro.Integration.Common.Services;

namespace CyvaTro.Integration.Common.Extensions;

public static class FlurlExtension
{
    /// <summary>
    /// Same flow as GetErrorAsync on FlurlHttpException, except that a null ProblemDetails is
    /// checked with ?. before GetError is called.
    /// </summary>
    public static async Task<string> GetResponseErrorAsync(this FlurlHttpException flurlException)
    {
        // An XML media type, compared case-insensitively, returns the body untouched with no
        // heading line.
        if (flurlException.Call.Response?.ResponseMessage?.Content?.Headers?.ContentType?.MediaType?.Equals("application/xml", StringComparison.OrdinalIgnoreCase) == true)
        {
            return await flurlException.GetResponseStringAsync();
        }
        
        var responseString = await flurlException.GetResponseStringAsync();
        try
        {
            // An empty body makes Deserialize throw JsonException, which is caught, so the method
            // falls through to the fallback below.
            var problemDetails = JsonSerializer.Deserialize<ProblemDetails>(responseString ?? string.Empty);
            if (problemDetails?.GetError() is { } error) return error;
        }
        catch (JsonException)
        {
            // ignore
        }
        catch (NotSupportedException)
        {
            // ignore
        }

        // A body that starts with {"type": looks like ProblemDetails but produced no error, so the
        // exception message is used instead of that JSON. A null or empty body also gets the
        // exception message.
        return !string.IsNullOrEmpty(responseString) && !responseString.StartsWith("{\"type\":")
            ? FormatExceptionError(flurlException, responseString)
            : flurlException.Message;
    }

    public static async Task<string> GetErrorAsync(this FlurlHttpException flurlHttpException)
    {
        if (flurlHttpException.Call.Response?.ResponseMessage?.Content?.Headers?.ContentType?.MediaType?.Equals("application/xml", StringComparison.OrdinalIgnoreCase) == true)
        {
            return await flurlHttpException.GetResponseStringAsync();
        }
        
        var responseString = await flurlHttpException.GetResponseStringAsync();
        try
        {
            if (JsonSerializer.Deserialize<ProblemDetails>(responseString ?? string.Empty).GetError() is string error)
                return error;
        }
        catch (JsonException)
        {
            // ignore
        }
        catch (NotSupportedException)
        {
            // ignore
        }

        return !string.IsNullOrEmpty(responseString) && !responseString.StartsWith("{\"type\":")
            ? FormatExceptionError(flurlHttpException, responseString)
            : flurlHttpException.Message;
    }

    /// <summary>
    /// Builds the same kind of message from a response object instead of an exception, so the
    /// heading comes from the request method, URL and status.
    /// </summary>
    public static async Task<string> GetErrorAsync(this IFlurlResponse flurlResponse)
    {
        var responseString = await flurlResponse.GetStringAsync();
        try
        {
            // The bare catch also swallows whatever Deserialize throws on a null body string.
            if (JsonSerializer.Deserialize<ProblemDetails>(responseString).GetError() is string error)
                return error;
        }
        catch
        {
            // ignore
        }

        // Unlike the exception overloads, this one always adds the request heading, using "Unknown
        // Failure" when the body is empty or looks like ProblemDetails.
        return !string.IsNullOrEmpty(responseString) && !responseString.StartsWith("{\"type\":")
            ? FormatResponseError(flurlResponse, responseString)
            : FormatResponseError(flurlResponse, "Unknown Failure");
    }

    private static string FormatExceptionError(FlurlHttpException exception, string error)
    {
        return exception.Message + Environment.NewLine + error;
    }

    private static string FormatResponseError(IFlurlResponse response, string error)
    {
        var endpoint = response.ResponseMessage.RequestMessage?.RequestUri?.ToString() ?? "Unknown endpoint";
        var method = response.ResponseMessage.RequestMessage?.Method.Method;
        var message = string.IsNullOrEmpty(method)
            ? $"HTTP {response.StatusCode} {endpoint}"
            : $"{method} {endpoint} returned HTTP {response.StatusCode}";

        return message + Environment.NewLine + error;
    }

    /// <summary>
    /// Both the Content-Type and Content-Disposition headers are dereferenced, so the response must
    /// carry both. The stream is handed to the result, which owns it from then on.
    /// </summary>
    public static async Task<FileStreamResult> GetFileStreamResultAsync(this IFlurlResponse flurlResponse)
    {
        var fileContents = await flurlResponse.ResponseMessage.Content.ReadAsStreamAsync();
        var headers = flurlResponse.ResponseMessage.Content.Headers;
        return new FileStreamResult(fileContents, headers.ContentType.ToString())
        {
            FileDownloadName = headers.ContentDisposition.FileName
        };
    }

    public static async Task<IFlurlResponse> PatchDocumentAsync<T>(this IFlurlRequest request, T original, T current) where T : class
    {
        // TrimStrings runs on current before the diff, so the patch is computed from whatever
        // state that leaves current in.
        current.TrimStrings();

        var patchDocument = JsonPatchDocumentGenerator.Generate(original, current);

        return await request
            .WithHeader("Content-Type", "application/json-patch+json")
            .PatchJsonAsync(patchDocument);
    }

    public static async Task<IFlurlResponse> PatchDocumentAsync<T>(this IFlurlRequest request, object tempData, T current) where T : class
    {
        // tempData must be a JSON string of T. Anything else becomes null through the as cast, and
        // Deserialize then throws ArgumentNullException.
        var original = JsonSerializer.Deserialize<T>(tempData as string);
        current.TrimStrings();

        var patchDocument = JsonPatchDocumentGenerator.Generate(original, current);

        return await request
            .WithHeader("Content-Type", "application/json-patch+json")
            .PatchJsonAsync(patchDocument);
    }

    /// <summary>
    /// Casts each enum value to its int code so that Flurl's int-based AllowHttpStatus can be
    /// reused, for example HttpStatusCode.NotFound becomes 404.
    /// </summary>
    public static IFlurlRequest AllowHttpStatus(this string url, params HttpStatusCode[] statusCodes)
    {
        return url.AllowHttpStatus(statusCodes.Cast<int>().ToArray());
    }

    public static IFlurlRequest AllowHttpStatus(this IFlurlRequest request, params HttpStatusCode[] statusCodes)
    {
        return request.AllowHttpStatus(statusCodes.Cast<int>().ToArray());
    }
}
