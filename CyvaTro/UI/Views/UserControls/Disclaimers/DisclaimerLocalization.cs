/*
 * Decides whether disclaimers show French text by checking the UI culture, then the formatting
 * culture, then the main window's language tag.
 */
using System.Globalization;
using System.Windows;

namespace CyvaTro.UI.Views.UserControls.Disclaimers;

internal static class DisclaimerLocalization
{
    public static bool IsFrench =>
        IsFrenchCulture(CultureInfo.CurrentUICulture) ||
        IsFrenchCulture(CultureInfo.CurrentCulture) ||
        (Application.Current?.MainWindow?.Language?.IetfLanguageTag?.StartsWith("fr", StringComparison.OrdinalIgnoreCase) == true);

    /// <summary>
    /// Compares the two-letter ISO code, so any French region, such as fr-FR or fr-CA, matches.
    /// </summary>
    private static bool IsFrenchCulture(CultureInfo culture)
    {
        return culture.TwoLetterISOLanguageName.Equals("fr", StringComparison.OrdinalIgnoreCase);
    }
}
