/*
 * An error message with an optional reference identifier; both may be null.
 */
namespace CyvaTro.Integration.Common.Models;

public class Error
{
    public string? ReferenceId { get; set; }

    public string? Message { get; set; }
}
