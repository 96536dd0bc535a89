/*
 * Pairs a column number with a text value, both settable.
 */
namespace CyvaTro.Efts.Validation.Models;

public class TableFilter
{
    public int Column { get; set; }
    public string Value { get; set; }
}
