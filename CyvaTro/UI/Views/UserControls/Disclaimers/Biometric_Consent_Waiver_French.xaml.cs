/*
 * French version of a disclaimer, inserted by its English counterpart. Hyperlinks open through the
 * shell only when their scheme is http, https or mailto.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace CyvaTro.UI.Views.UserControls.Disclaimers;

public partial class Biometric_Consent_Waiver_French : UserControl
{
    public Biometric_Consent_Waiver_French()
    {
        InitializeComponent();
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

        Process.Start(new ProcessStartInfo
        {
            FileName = e.Uri.AbsoluteUri,
            UseShellExecute = true
        });
        e.Handled = true;
    }
}
