/*
 * Holds a start, a length and an optional casing text.
 */
namespace CyvaTro.Efts.Validation.Models;

public class TablePosition
{
    public int Start { get; set; }
    public int Length { get; set; }
    public string? Casing { get; set; }
}
