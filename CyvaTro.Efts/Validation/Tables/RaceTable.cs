/*
 * Maps single-letter race codes to Properties.Races values through a read-only dictionary that is
 * built once, when the type is initialized.
 */
namespace CyvaTro.Efts.Validation.Tables;

using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class RaceTable
{
    private static Dictionary<string, string> GetList() =>
    new(
        new[]
    {
        new KeyValuePair<string, string>("A", Properties.Races.A),
        new KeyValuePair<string, string>("B", Properties.Races.B),
        new KeyValuePair<string, string>("I", Properties.Races.I),
        new KeyValuePair<string, string>("U", Properties.Races.U),
        new KeyValuePair<string, string>("W", Properties.Races.W)
    });

    /// <summary>
    /// Wraps a fresh dictionary, so callers cannot add codes, and lookups are case-sensitive.
    /// </summary>
    public static readonly ReadOnlyDictionary<string, string> List =
        new(GetList());
}
