/*
 * Holds a fixed lookup from two-letter codes to display names, read once from the Countries_FIPS
 * properties when the class is first used and exposed through List as a read-only dictionary. A
 * later change in what those properties return is not reflected. Lookups are exact and
 * case-sensitive, so "ca" or " CA" find nothing. The indexer throws KeyNotFoundException for an
 * unknown code, so callers checking input should use TryGetValue or ContainsKey.
 */
using System.Collections.ObjectModel;

namespace CyvaTro.Efts.Validation.Tables;

/// <summary>
/// The table of state and province codes
/// </summary>
public static class StateProvinceTable
{
    /// <summary>
    /// Builds a fresh Dictionary, called only by the List initializer. The result is wrapped and no
    /// other reference to it is kept, so no caller can add, remove or replace an entry afterwards.
    /// </summary>
    private static Dictionary<string, string> GetStateProvinceList()
    {
        // Each key matches the name of the resource property it reads, except "NE", which reads
        // Countries_FIPS.NB. A repeated key in this initializer would throw ArgumentException
        // while the type initializes, making every later use of the class fail. Not every code
        // lines up with StateTable: here "GU" reads Countries_FIPS.GU, while StateTable maps "GU"
        // to Countries_FIPS.GM, so the two tables cannot stand in for one another without checking
        // such entries.
        Dictionary<string, string> returnValue = new Dictionary<string, string>
        {
            { "AL", Properties.Countries_FIPS.AL },
            { "AK", Properties.Countries_FIPS.AK },
            { "AZ", Properties.Countries_FIPS.AZ },
            { "AR", Properties.Countries_FIPS.AR },
            { "CA", Properties.Countries_FIPS.CA },
            { "CO", Properties.Countries_FIPS.CO },
            { "CT", Properties.Countries_FIPS.CT },
            { "DE", Properties.Countries_FIPS.DE },
            { "DC", Properties.Countries_FIPS.DC },
            { "FL", Properties.Countries_FIPS.FL },
            { "GA", Properties.Countries_FIPS.GA },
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
            { "AB", Properties.Countries_FIPS.AB },
            { "BC", Properties.Countries_FIPS.BC },
            { "MB", Properties.Countries_FIPS.MB },
            { "NK", Properties.Countries_FIPS.NK },
            { "NF", Properties.Countries_FIPS.NF },
            { "NT", Properties.Countries_FIPS.NT },
            { "NS", Properties.Countries_FIPS.NS },
            { "XN", Properties.Countries_FIPS.XN },
            { "ON", Properties.Countries_FIPS.ON },
            { "PE", Properties.Countries_FIPS.PE },
            { "PQ", Properties.Countries_FIPS.PQ },
            { "SN", Properties.Countries_FIPS.SN },
            { "YT", Properties.Countries_FIPS.YT },
            { "CD", Properties.Countries_FIPS.CD },
            { "AG", Properties.Countries_FIPS.AG },
            { "BA", Properties.Countries_FIPS.BA },
            { "BJ", Properties.Countries_FIPS.BJ },
            { "CE", Properties.Countries_FIPS.CE },
            { "CI", Properties.Countries_FIPS.CI },
            { "CH", Properties.Countries_FIPS.CH },
            { "CU", Properties.Countries_FIPS.CU },
            { "CL", Properties.Countries_FIPS.CL },
            { "DF", Properties.Countries_FIPS.DF },
            { "DO", Properties.Countries_FIPS.DO },
            { "GU", Properties.Countries_FIPS.GU },
            { "GR", Properties.Countries_FIPS.GR },
            { "HL", Properties.Countries_FIPS.HL },
            { "JL", Properties.Countries_FIPS.JL },
            { "MX", Properties.Countries_FIPS.MX },
            { "MC", Properties.Countries_FIPS.MC },
            { "MR", Properties.Countries_FIPS.MR },
            { "NA", Properties.Countries_FIPS.NA },
            { "NL", Properties.Countries_FIPS.NL },
            { "OA", Properties.Countries_FIPS.OA },
            { "PB", Properties.Countries_FIPS.PB },
            { "QU", Properties.Countries_FIPS.QU },
            { "QR", Properties.Countries_FIPS.QR },
            { "SL", Properties.Countries_FIPS.SL },
            { "SI", Properties.Countries_FIPS.SI },
            { "SO", Properties.Countries_FIPS.SO },
            { "TB", Properties.Countries_FIPS.TB },
            { "TA", Properties.Countries_FIPS.TA },
            { "TL", Properties.Countries_FIPS.TL },
            { "VC", Properties.Countries_FIPS.VC },
            { "YU", Properties.Countries_FIPS.YU },
            { "ZA", Properties.Countries_FIPS.ZA },
            { "MM", Properties.Countries_FIPS.MM }
        };

        // Returned as a mutable Dictionary; List wraps it in a ReadOnlyDictionary, which is a view
        // over this same instance rather than a copy.
        return returnValue;
    }

    /// <summary>
    /// A dictionary of state and province codes and their names
    /// </summary>
    public static readonly ReadOnlyDictionary<string, string> List = new ReadOnlyDictionary<string, string>(GetStateProvinceList());
}
