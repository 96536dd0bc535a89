/*
 * Same structure as StateProvinceTable but limited to the state codes, the District of Columbia
 * and the keys GU, PR and VI, built once into a read-only List. Lookups are exact and
 * case-sensitive, and the indexer throws KeyNotFoundException for a missing code, so TryGetValue
 * suits input checks.
 */
using System.Collections.ObjectModel;

namespace CyvaTro.Efts.Validation.Tables;

/// <summary>
/// The table of state codes
/// </summary>
/// <remarks>
/// https://www15.fincen.gov/reg-section/iv/3-201-standards-for-financial-institutions-other-than-casinos
/// </remarks>
public static class StateTable
{
    /// <summary>
    /// Called only by the List initializer; the dictionary is wrapped, not copied, and no other
    /// reference escapes, so the table cannot change after initialization.
    /// </summary>
    private static Dictionary<string, string> GetList()
    {
        // Keys follow the resource property names except "NE", which reads Countries_FIPS.NB, and
        // "GU", which reads Countries_FIPS.GM. PR and VI read the same properties as the PR and VI
        // entries of TerritoryTable, so those two codes give the same names in both tables. A
        // duplicate key here would throw ArgumentException during type initialization.
        Dictionary<string, string> returnValue = new Dictionary<string, string>
        {
            { "AL", Properties.Countries_FIPS.AL },
            { "AK", Properties.Countries_FIPS.AK },
            { "AZ", Properties.Countries_FIPS.AZ },
            { "AR", Properties.Countries_FIPS.AR },
            { "CA", Properties.Countries_FIPS.CA },
            { "CO", Properties.Countries_FIPS.CO },
            { "CT", Properties.Countries_FIPS.CT },
            { "DC", Properties.Countries_FIPS.DC },
            { "DE", Properties.Countries_FIPS.DE },
            { "FL", Properties.Countries_FIPS.FL },
            { "GA", Properties.Countries_FIPS.GA },
            { "GU", Properties.Countries_FIPS.GM },
            { "HI", Properties.Countries_FIPS.HI },
            { "ID", Properties.Countries_FIPS.ID },
            { "IL", Properties.Countries_FIPS.IL },
            { "IN", Properties.Countries_FIPS.IN },
            { "IA", Properties.Countries_FIPS.IA },
            { "KS", Properties.Countries_FIPS.KS },
            { "KY", Properties.Countries_FIPS.KY },
            { "LA", Properties.Countries_FIPS.LA },
            { "ME", Properties.Countries_FIPS.ME },
            { "MD", Properties.Countries_FIPS.MD },
            { "MA", Properties.Countries_FIPS.MA },
            { "MI", Properties.Countries_FIPS.MI },
            { "MN", Properties.Countries_FIPS.MN },
            { "MS", Properties.Countries_FIPS.MS },
            { "MO", Properties.Countries_FIPS.MO },
            { "MT", Properties.Countries_FIPS.MT },
            { "NE", Properties.Countries_FIPS.NB },
            { "NV", Properties.Countries_FIPS.NV },
            { "NH", Properties.Countries_FIPS.NH },
            { "NJ", Properties.Countries_FIPS.NJ },
            { "NM", Properties.Countries_FIPS.NM },
            { "NY", Properties.Countries_FIPS.NY },
            { "NC", Properties.Countries_FIPS.NC },
            { "ND", Properties.Countries_FIPS.ND },
            { "OH", Properties.Countries_FIPS.OH },
            { "OK", Properties.Countries_FIPS.OK },
            { "OR", Properties.Countries_FIPS.OR },
            { "PA", Properties.Countries_FIPS.PA },
            { "PR", Properties.Countries_FIPS.PR },
            { "RI", Properties.Countries_FIPS.RI },
            { "SC", Properties.Countries_FIPS.SC },
            { "SD", Properties.Countries_FIPS.SD },
            { "TN", Properties.Countries_FIPS.TN },
            { "TX", Properties.Countries_FIPS.TX },
            { "UT", Properties.Countries_FIPS.UT },
            { "VT", Properties.Countries_FIPS.VT },
            { "VA", Properties.Countries_FIPS.VA },
            { "WA", Properties.Countries_FIPS.WA },
            { "WV", Properties.Countries_FIPS.WV },
            { "WI", Properties.Countries_FIPS.WI },
            { "WY", Properties.Countries_FIPS.WY },
            { "VI", Properties.Countries_FIPS.VI }
        };

        // Returned without wrapping; List supplies the read-only view.
        return returnValue;
    }

    /// <summary>
    /// A dictionary of state codes and their names
    /// </summary>
    public static readonly ReadOnlyDictionary<string, string> List = new ReadOnlyDictionary<string, string>(GetList());
}
