/*
 * Upper-case string constants that name charge items: capture and print fees, agency and state
 * fees, archive and apostille tiers, inquiry mail options, profit splits and error charges. Each
 * value is the exact text, spaces and hyphens included, so an ordinal string comparison matches
 * only a literal spelled identically.
 */
namespace CyvaTro.Concrete;

public static class ChargeCodes
{
    /// <summary>
    /// These are the base capture and print-card codes, and each Additional or Partner variant
    /// appends a space and its suffix to the base text.
    /// </summary>
    public const string LiveScan = "LIVESCAN";
    public const string LiveScanAdditional = "LIVESCAN ADDITIONAL";
    public const string PrintCard = "PRINTCARD";
    public const string PrintCardPartner = "PRINTCARD PARTNER";

    /// <summary>
    /// Ink and Edo hold the same text as SystemConfiguration.INK and SystemConfiguration.EDO.
    /// </summary>
    public const string Finra = "FINRA";
    public const string Ink = "INK";
    public const string Edo = "EDO";
    public const string Atf = "ATF";
    public const string NorthCarolina = "NORTH CAROLINA";
    public const string EdoRegularMail = "EDO REGULAR MAIL";
    public const string ElectronicFingerprintCapture = "ELECTRONIC FINGERPRINT CAPTURE";

    public const string Fdle = "FDLE";
    /// <summary>
    /// The FDLE variants mix spaced hyphens, as in FDLE - AHCA, with plain spaces, as in FDLE
    /// SURCHARGE, so each value must be matched exactly.
    /// </summary>
    public const string FdleAhca = "FDLE - AHCA";   
    public const string FdleSurcharge = "FDLE SURCHARGE";
    public const string FdleInvalidOri = "FDLE INVALID ORI";
    public const string FdleFlatRate = "FDLE - FLAT RATE";
    public const string FdleFlatAHCA = "FDLE - FLAT AHCA";

    public const string FdleSubmissionFee = "FDLE SUBMISSION FEE";
    public const string FdleFloridaRate = "FDLE FLORIDA RATE";
    public const string FirstAdvantage = "FIRST ADVANTAGE";

    /// <summary>
    /// These archive tiers are named by period and are distinct from SystemConfiguration.ARCHIVE,
    /// whose value is the bare word ARCHIVE.
    /// </summary>
    public const string Archive1Year = "ARCHIVE 1 YEAR";
    public const string Archive5Years = "ARCHIVE 5 YEARS";
    public const string ArchiveLifetime = "ARCHIVE LIFETIME";

    /// <summary>
    /// ApostilleStandard's value has no STANDARD suffix; it is the bare APOSTILLE prefix that the
    /// other four values share.
    /// </summary>
    public const string ApostilleStandard = "APOSTILLE";
    public const string ApostilleExpedited = "APOSTILLE EXPEDITED";
    public const string ApostilleAdditional = "APOSTILLE ADDITIONAL";
    public const string ApostilleAuthentication = "APOSTILLE AUTHENTICATION";
    public const string ApostilleCovid = "APOSTILLE COVID";

    public const string Inquiries = "INQUIRIES";
    public const string InquiriesMail = "INQUIRIES MAIL";
    /// <summary>
    /// The value ends in TRACK, not TRACKING as the constant name suggests.
    /// </summary>
    public const string InquiriesMailTracking = "INQUIRIES MAIL TRACK";
    public const string InquiriesPriority = "INQUIRIES PRIORITY";
    public const string InquiriesOvernight = "INQUIRIES OVERNIGHT";
    public const string InquiriesAdditional = "INQUIRIES ADDITIONAL";
    public const string InquiriesSubmissionFee = "INQUIRIES SUBMISSION FEE";

    public const string SterlingSubmissionFee = "STERLING SUBMISSION FEE";

    public const string CjisAuthorizedRecipientFee = "CJIS AUTHORIZED RECIPIENT FEE";
    public const string CjisDepartmentalOrderFee = "CJIS DEPARTMENTAL ORDER FEE";

    public const string CustomerProfit = "CUSTOMER PROFIT";
    public const string CyvaTroProfit = "CYVATRO PROFIT";

    public const string TechnicianError = "TECHNICIAN ERROR";
    public const string Collector = "COLLECTOR";

    public const string Error = "ERROR";

    public const string LiveScanRegularMail = "LIVESCAN REGULAR MAIL";
    public const string LiveScanPriorityMail = "LIVESCAN PRIORITY MAIL";
    public const string LiveScanExpressMail = "LIVESCAN EXPRESS MAIL";

    public const string AtfExport = "ATF EXPORT";

    public const string ServiceFee = "SERVICE FEE";
}
