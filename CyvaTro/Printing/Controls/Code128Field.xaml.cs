/*
 * WPF control that copies its Mnemonic dependency property into Content through a change callback.
 * It also has an integer BarWeight property, defaulting to 5, that nothing here reacts to.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for Code128Field.xaml
/// </summary>
public partial class Code128Field : UserControl
{
    public Code128Field() {
        InitializeComponent();
    }

    public static readonly DependencyProperty MnemonicProperty =
        DependencyProperty.Register("Mnemonic", typeof(string), typeof(Code128Field),
        new PropertyMetadata(null, MnemonicChangedCallback));

    /// <summary>
    /// Content receives the raw new value, so setting Mnemonic back to null clears Content. The
    /// callback does not fire while Mnemonic stays at its null default.
    /// </summary>
    private static void MnemonicChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
        if (source is Code128Field code128Field)
            code128Field.Content = e.NewValue;
    }

    public string Mnemonic {
        get { return (string)GetValue(MnemonicProperty); }
        set { SetValue(MnemonicProperty, value); }
    }

    public static readonly DependencyProperty BarWeightProperty =
        DependencyProperty.Register("BarWeight", typeof(int), typeof(Code128Field),
        new PropertyMetadata(5));

    public int BarWeight {
        get { return (int)GetValue(BarWeightProperty); }
        set { SetValue(BarWeightProperty, value); }
    }
}
