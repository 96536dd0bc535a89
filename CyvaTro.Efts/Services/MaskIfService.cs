/*
 * Picks a mask from an ordered list of single-entry maps whose keys are "field=value" conditions
 * or the "*" wildcard. It returns empty for a null or empty list, and the last matching condition
 * wins.
 */
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Services;

internal static class MaskIfService
{
    public static string GetSelectedMask(EftsFile eftsFile, Dictionary<string, string>[] maskIfs)
    {
        if ((maskIfs != null && maskIfs.Count() <= 0) || maskIfs == null)
        {
            return string.Empty;
        }

        string? countyMask = string.Empty;

        foreach (var maskIf in maskIfs)
        {
            var ifs = maskIf.Keys.First().Split('=');
            MnemonicInformation information = new(ifs[0]);

            // A wildcard returns its mask only if no earlier condition matched: with
            // [{"A=1":"m1"},{"*":"m2"}], A="1" gives "m1" and any other value gives "m2".
            if (ifs[0] == "*")
            {
                if (string.IsNullOrEmpty(countyMask))
                {
                    return maskIf.Values.First();
                }
            }
            else if (eftsFile[information.Field, 0, information.Column] is string localCounty && localCounty == ifs[1])
            {
                countyMask = maskIf.Values.First();
            }
        }

        return countyMask;
    }
}
