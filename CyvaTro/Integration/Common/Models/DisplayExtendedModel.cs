/*
 * A named, described and categorised string value; every part may be null.
 */
namespace CyvaTro.Integration.Common.Models;

public class DisplayExtendedModel
{
    public string? Name { get; set; }

    public string? Description { get; set; }

    public string? Value { get; set; }

    public string? Category { get; set; }
}
