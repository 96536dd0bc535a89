/*
 * Read-only lookup from the keys AM, GM, MK, PR and VI to names from Countries_FIPS, built once at
 * type initialization; keys are exact and case-sensitive.
 */
using System.Collections.ObjectModel;

namespace CyvaTro.Efts.Validation.Tables;

/// <summary>
/// US terrortories
/// </summary>
/// <remarks>
/// https://fincen.gov/sites/default/files/reg_section/F_Instructions_Ch3_Revised(07-06-2020).pdf
/// </remarks>
public static class TerritoryTable
{
    private static Dictionary<string, string> GetList()
    {
        // Each key reads the resource property of the same name; GM here is the property
        // StateTable uses for its "GU" key.
        Dictionary<string, string> returnValue = new Dictionary<string, string>
        {
            { "AM", Properties.Countries_FIPS.AM },
            { "GM", Properties.Countries_FIPS.GM },
            { "MK", Properties.Countries_FIPS.MK },
            { "PR", Properties.Countries_FIPS.PR },
            { "VI", Properties.Countries_FIPS.VI }
        };

        return returnValue;
    }

    /// <summary>
    /// A dictionary of US territories and their names
    /// </summary>
    public static readonly ReadOnlyDictionary<string, string> List = new ReadOnlyDictionary<string, string>(GetList());
}
