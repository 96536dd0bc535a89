/*
 * WPF control with three string dependency properties, Mnemonic, Column and Value. All three
 * default to null and are registered without change callbacks, so this code-behind reacts to none
 * of them.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Printing.Controls;

/// <summary>
/// Interaction logic for CheckBoxField.xaml
/// </summary>
public partial class CheckBoxField : UserControl
{
    public CheckBoxField() {
        InitializeComponent();
    }

    /// <summary>
    /// The registered name must match the CLR wrapper's name for XAML and bindings to resolve it.
    /// WPF sets the value through SetValue directly, so any logic added to the wrappers would be
    /// skipped.
    /// </summary>
    public static readonly DependencyProperty MnemonicProperty =
        DependencyProperty.Register("Mnemonic", typeof(string), typeof(CheckBoxField),
        new PropertyMetadata(null));

    public string Mnemonic {
        get { return (string)GetValue(MnemonicProperty); }
        set { SetValue(MnemonicProperty, value); }
    }

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register("Column", typeof(string), typeof(CheckBoxField),
        new PropertyMetadata(null));

    public string Column {
        get { return (string)GetValue(ColumnProperty); }
        set { SetValue(ColumnProperty, value); }
    }

    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(string), typeof(CheckBoxField),
        new PropertyMetadata(null));

    public string Value {
        get { return (string)GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }
}
