/*
 * String constants for system configuration. Short upper-case tags come first, each equal to its
 * own name. They are followed by codes whose values mostly differ from their names and are mostly
 * nine characters long.
 */
namespace CyvaTro.Concrete
{
    public static class SystemConfiguration
    {
        /// <summary>
        /// Each of these nine tags has a value equal to its own identifier text.
        /// </summary>
        public const string PRINT = "PRINT";

        public const string ARCHIVE = "ARCHIVE";

        public const string INK = "INK";

        public const string EDO = "EDO";

        public const string NFUF = "NFUF";

        public const string MAP = "MAP";

        public const string FAUF = "FAUF";

        public const string DOCE = "DOCE";

        public const string KID = "KID";

        public const string CJIS = "WVIAFIS0Z";

        public const string SWFT = "US0PM000Z";

        public const string InquiriesNFUF = "USINQ019Z";

        public const string InquiriesDOCE = "USINQD09Z";

        public const string CYVATRO = "CYVATRO";

        public const string KIDSCAN = "KIDSCAN01";

        public const string FDLE = "FLFDLECVZ";

        public const string Arkansas = "OMNITRAK";

        public const string ATF = "ATFSIMPLE";

        public const string DOJ = "USDOJEOTZ";

        public const string JABS = "USD0JJABZ";

        public const string Washington = "WAWSP0000";

        public const string California = "CA0349400";

        /// <summary>
        /// Maryland's value is only two characters long, unlike most of the codes in this class.
        /// </summary>
        public const string Maryland = "TC";

        public const string Nevada = "NVNSP0000";
    }
}
