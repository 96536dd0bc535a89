using CyvaTro.DriversLicense.AAMVA;
using CyvaTro.DriversLicense.AAMVA.Enums;

namespace CyvaTro.DriversLicense.Abstract
{
    /// <summary>
    /// Turns the text raised by the reader into an IdentificationCard.
    /// </summary>
    public interface IDriversLicenseParser
    {
        /// <summary>
        /// Parses the AAMVA text of a card into the holder's data.
        /// </summary>
        IdentificationCard Parse(string data, Validation validation);
    }
}
