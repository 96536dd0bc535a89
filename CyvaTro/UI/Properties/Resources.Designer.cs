namespace CyvaTro.UI.Properties
{
    /// <summary>
    /// A strongly-typed resource class for the texts of the shared views (Resources.resx, Resources.fr.resx).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("CyvaTro.UI.Properties.Resources", typeof(Resources).Assembly);

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        /// <summary>Looks up a localized string similar to Sign in with Microsoft.</summary>
        public static string ADLoginLabel => ResourceManager.GetString("ADLoginLabel", resourceCulture);

        /// <summary>Looks up a localized string similar to Administrator Login.</summary>
        public static string AdminLogin => ResourceManager.GetString("AdminLogin", resourceCulture);

        /// <summary>Looks up a localized string similar to Cancel.</summary>
        public static string Cancel => ResourceManager.GetString("Cancel", resourceCulture);

        /// <summary>Looks up a localized string similar to Channeling Login.</summary>
        public static string ChannelingLogin => ResourceManager.GetString("ChannelingLogin", resourceCulture);

        /// <summary>Looks up a localized string similar to Close.</summary>
        public static string Close => ResourceManager.GetString("Close", resourceCulture);

        /// <summary>Looks up a localized string similar to Close Enrollment.</summary>
        public static string CloseEnrollment => ResourceManager.GetString("CloseEnrollment", resourceCulture);

        /// <summary>Looks up a localized string similar to The following errors occurred:.</summary>
        public static string ErrorsOccurred => ResourceManager.GetString("ErrorsOccurred", resourceCulture);

        /// <summary>Looks up a localized string similar to Exit.</summary>
        public static string Exit => ResourceManager.GetString("Exit", resourceCulture);

        /// <summary>Looks up a localized string similar to Language.</summary>
        public static string Language => ResourceManager.GetString("Language", resourceCulture);

        /// <summary>Looks up a localized string similar to Login.</summary>
        public static string Login => ResourceManager.GetString("Login", resourceCulture);

        /// <summary>Looks up a localized string similar to No.</summary>
        public static string No => ResourceManager.GetString("No", resourceCulture);

        /// <summary>Looks up a localized string similar to OK.</summary>
        public static string OK => ResourceManager.GetString("OK", resourceCulture);

        /// <summary>Looks up a localized string similar to Offline.</summary>
        public static string Offline => ResourceManager.GetString("Offline", resourceCulture);

        /// <summary>Looks up a localized string similar to {0} of {1}.</summary>
        public static string PagerItemsText => ResourceManager.GetString("PagerItemsText", resourceCulture);

        /// <summary>Looks up a localized string similar to {0}-{1} of {2}.</summary>
        public static string PagerItemsTextTotal => ResourceManager.GetString("PagerItemsTextTotal", resourceCulture);

        /// <summary>Looks up a localized string similar to Password.</summary>
        public static string Password => ResourceManager.GetString("Password", resourceCulture);

        /// <summary>Looks up a localized string similar to Printing these cards will be charged {0:C}. Do you want to continue?.</summary>
        public static string PrintChargeMessage => ResourceManager.GetString("PrintChargeMessage", resourceCulture);

        /// <summary>Looks up a localized string similar to Print Charge.</summary>
        public static string PrintChargeTitle => ResourceManager.GetString("PrintChargeTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Submit.</summary>
        public static string Submit => ResourceManager.GetString("Submit", resourceCulture);

        /// <summary>Looks up a localized string similar to Success.</summary>
        public static string Success => ResourceManager.GetString("Success", resourceCulture);

        /// <summary>Looks up a localized string similar to The enrollment cannot be transmitted until these errors are corrected. Close it anyway?.</summary>
        public static string TransmitWarning => ResourceManager.GetString("TransmitWarning", resourceCulture);

        /// <summary>Looks up a localized string similar to The enrollment was transmitted..</summary>
        public static string Transmitted => ResourceManager.GetString("Transmitted", resourceCulture);

        /// <summary>Looks up a localized string similar to User Name.</summary>
        public static string UserName => ResourceManager.GetString("UserName", resourceCulture);

        /// <summary>Looks up a localized string similar to Welcome.</summary>
        public static string Welcome => ResourceManager.GetString("Welcome", resourceCulture);

        /// <summary>Looks up a localized string similar to Yes.</summary>
        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);
    }
}
