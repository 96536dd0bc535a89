/*
 * Builds one display message from a ProblemDetails. It prefers the validation errors from the
 * "errors" extension, then Detail, then Title alone. A non-empty Title is put on the line above
 * the message.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;

namespace CyvaTro.Integration.Common.Extensions;

public static class ProblemDetailsExtensions
{
    public static string? GetError(this ProblemDetails problemDetails)
    {
        // As an extension method, this can be called on a null reference, and it then returns
        // null.
        if (problemDetails is null)
        {
            return null;
        }

        string? errorDetail = GetValidationError(problemDetails);
        if (!string.IsNullOrEmpty(errorDetail))
        {
            return CombineWithTitle(problemDetails.Title, errorDetail);
        }

        if (!string.IsNullOrEmpty(problemDetails.Detail))
        {
            return CombineWithTitle(problemDetails.Title, problemDetails.Detail);
        }

        return problemDetails.Title;
    }

    private static string? GetValidationError(ProblemDetails problemDetails)
    {
        if (!problemDetails.Extensions.TryGetValue("errors", out var value))
        {
            return null;
        }

        // Errors are read only as a JsonElement object, the shape left by System.Text.Json
        // deserialization; any other shape is ignored.
        if (value is not JsonElement { ValueKind: JsonValueKind.Object } errors)
        {
            return null;
        }

        string[] validationErrorMessages = errors.EnumerateObject()
            .SelectMany(GetValidationMessages)
            .ToArray();

        if (validationErrorMessages.Length == 0)
        {
            return null;
        }

        return string.Join(Environment.NewLine, validationErrorMessages);
    }

    private static IEnumerable<string> GetValidationMessages(JsonProperty error)
    {
        // Each array entry yields one "name: message" line; for example, {"Email":["Required","Too
        // long"]} gives two lines. A non-array value is written as its raw JSON text.
        if (error.Value.ValueKind != JsonValueKind.Array)
        {
            yield return $"{error.Name}: {error.Value}";
            yield break;
        }

        foreach (var msg in error.Value.EnumerateArray())
        {
            yield return error.Name + ": " + msg.GetString();
        }
    }

    private static string CombineWithTitle(string? title, string message)
    {
        if (string.IsNullOrEmpty(title))
        {
            return message;
        }

        return title + Environment.NewLine + message;
    }
}
