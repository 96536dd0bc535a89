/*
 * Shows a disclaimer that, on its first load when French is detected, swaps its English content
 * for the French control. Hyperlinks open through the shell only for http, https and mailto
 * addresses.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace CyvaTro.UI.Views.UserControls.Disclaimers;

public partial class FBI_Individual_Rights_Statement : UserControl
{
    /// <summary>
    /// Set once the French content is inserted, so later Loaded events, raised whenever the control
    /// re-enters the visual tree, don't rebuild it.
    /// </summary>
    private bool _localizedContentLoaded;

    public FBI_Individual_Rights_Statement()
    {
        InitializeComponent();
    }

    private void Control_Loaded(object sender, RoutedEventArgs e)
    {
        if (!DisclaimerLocalization.IsFrench || _localizedContentLoaded)
        {
            return;
        }

        _localizedContentLoaded = true;
        // Clearing first replaces the English content instead of placing the French version beside
        // it.
        ContentHost.Children.Clear();
        ContentHost.Children.Add(new FBI_Individual_Rights_Statement_French());
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // A missing URI or any other scheme returns without opening anything or setting Handled.
        if (e.Uri is null
            || (!string.Equals(e.Uri.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(e.Uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(e.Uri.Scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase)))
        {
            return;
        }

        // UseShellExecute hands the address to the system's default handler for its scheme.
        Process.Start(new ProcessStartInfo
        {
            FileName = e.Uri.AbsoluteUri,
            UseShellExecute = true
        });
        e.Handled = true;
    }
}
