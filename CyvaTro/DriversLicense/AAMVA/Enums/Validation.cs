namespace CyvaTro.DriversLicense.AAMVA.Enums
{
    /// <summary>
    /// How strictly the text of a card is checked before it is parsed.
    /// </summary>
    public enum Validation
    {
        /// <summary>Parse the data elements found, with or without the AAMVA header.</summary>
        None,

        /// <summary>The text must carry the AAMVA header ("ANSI " or "AAMVA" followed by the issuer number).</summary>
        Standard
    }
}
