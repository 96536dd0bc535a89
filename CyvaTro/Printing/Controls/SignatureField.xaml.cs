/*
 * WPF control that shows a caption in Content chosen by its SignatureType dependency property.
 * Subject gives "Applicant's Signature", Official gives "Official's Signature", and any other
 * value gives "Unknown Signature".
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for SignatureField.xaml
/// </summary>
public partial class SignatureField : UserControl
{
    public SignatureField() {
        InitializeComponent();
    }

    /// <summary>
    /// The static field is named SignatureProperty but registers under "SignatureType", which is
    /// the name XAML and bindings use. The Subject default never fires the callback, so Content
    /// keeps its XAML value until the type changes, for example to Official.
    /// </summary>
    public static readonly DependencyProperty SignatureProperty =
        DependencyProperty.Register("SignatureType", typeof(SignatureType), typeof(SignatureField),
        new PropertyMetadata(SignatureType.Subject, SignatureTypeChangedCallback));

    public SignatureType SignatureType {
        get { return (SignatureType)GetValue(SignatureProperty); }
        set { SetValue(SignatureProperty, value); }
    }

    private static void SignatureTypeChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
        SignatureType payload = (SignatureType)e.NewValue;
        if (source is not SignatureField control) {
            return;
        }

        control.Content = payload switch {
            SignatureType.Subject => "Applicant's Signature",
            SignatureType.Official => "Official's Signature",
            _ => "Unknown Signature"
        };
    }
}
