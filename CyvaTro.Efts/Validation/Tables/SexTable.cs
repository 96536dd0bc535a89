/*
 * Maps the codes F, M and X to Properties.Sex values in a read-only dictionary that is built once,
 * when the type is initialized.
 */
namespace CyvaTro.Efts.Validation.Tables;

using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class SexTable
{
    /// <summary>
    /// Keys compare case-sensitively, so "m" is not found.
    /// </summary>
    private static Dictionary<string, string> GetList() =>
    new(
        new[]
    {
        new KeyValuePair<string, string>("F", Properties.Sex.F),
        new KeyValuePair<string, string>("M", Properties.Sex.M),
        new KeyValuePair<string, string>("X", Properties.Sex.X)
    });

    public static readonly ReadOnlyDictionary<string, string> List =
        new(GetList());
}
