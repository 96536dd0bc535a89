namespace CyvaTro.Efts.Validation.Tables;

/// <summary>
/// The table of Suffixes table
/// </summary>
/// <remarks>
/// https://www15.fincen.gov/reg-section/iv/3-201-standards-for-financial-institutions-other-than-casinos
/// </remarks>
public static class SuffixTable
{
    public static Dictionary<string, string> List
    {
        get
        {
            // A new dictionary is built on each access, so edits by one caller are never seen by
            // another.
            return new Dictionary<string, string>
            {
                { "JR", "Jr." },
                { "SR", "Sr." },
                { "II", "II" },
                { "III", "III" },
                { "IV", "IV" },
                { "V", "V" }
            };
        }
    }
}
