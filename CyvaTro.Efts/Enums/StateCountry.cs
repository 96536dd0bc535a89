/*
 * Selectors for state and country lists, coded explicitly from 0 to 4.
 */
namespace CyvaTro.Efts.Enums
{
	public enum StateCountry
	{
		State = 0,
		StateProvinces = 1,
		StateCountries = 2,
		StateCountriesIndian = 3,
		CountryOfCitizenship = 4
	}
}
