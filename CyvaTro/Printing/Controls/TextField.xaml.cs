/*
 * WPF text placeholder that stores a mnemonic, a column and several formatting strings, and can
 * look up the matching ColumnValidation in an EftsFile. It shows MnemonicInformation's Mnemonic in
 * Content. A change to either Mnemonic or Column rebuilds Content from the current pair, so the
 * order in which XAML sets them does not matter.
 */
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Printing.Controls;
/// <summary>
/// Interaction logic for TextField.xaml
/// </summary>
public partial class TextField : UserControl
{
    /// <summary>
    /// RecordType and DisplayDescription are plain CLR properties, not dependency properties. They
    /// can be set in XAML but cannot be binding targets.
    /// </summary>
    public RecordType RecordType { get; set; } = RecordType.Demographics;

    public TextField() {
        InitializeComponent();
    }

    /// <summary>
    /// Returns null when Mnemonic is blank or whitespace, or when the FieldValidations for
    /// recordType has no entry for it. Otherwise it returns the column whose Name equals Column,
    /// falling back to FirstColumn when none matches, for example when Column names no listed
    /// column. The recordType parameter defaults to Demographics.
    /// </summary>
    public ColumnValidation? GetColumnValidation(EftsFile efts, RecordType recordType = RecordType.Demographics) {
        ColumnValidation? columnValidation = null;
        if (!string.IsNullOrWhiteSpace(Mnemonic)) {
            if (efts.Validation.RecordTypeValidations[recordType].FieldValidations.TryGetValue(Mnemonic, out FieldValidation? fieldValidation)) {
                columnValidation = fieldValidation.Columns.Find(x => x.Name == Column) ?? fieldValidation.FirstColumn;
            }
        }

        return columnValidation;
    }

    public static readonly DependencyProperty MnemonicProperty =
        DependencyProperty.Register("Mnemonic", typeof(string), typeof(TextField),
        new PropertyMetadata(null, MnemonicChangedCallback));

    private static void MnemonicChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
        if (source is not TextField text) {
            return;
        }

        // Reads both current values rather than e.NewValue, because the new Mnemonic is already
        // stored when the callback runs and Column is needed too.
        text.Content = new MnemonicInformation(text.Mnemonic, text.Column).Mnemonic;
    }

    public string? Mnemonic {
        get { return (string?)GetValue(MnemonicProperty); }
        set { SetValue(MnemonicProperty, value); }
    }

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register("Column", typeof(string), typeof(TextField),
        new PropertyMetadata(null, ColumnChangedCallback));

    private static void ColumnChangedCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
        if (source is not TextField text) {
            return;
        }

        text.Content = new MnemonicInformation(text.Mnemonic, text.Column).Mnemonic;
    }

    public string? Column {
        get { return (string?)GetValue(ColumnProperty); }
        set { SetValue(ColumnProperty, value); }
    }

    public bool DisplayDescription { get; set; } = false;

    /// <summary>
    /// DateFormat, Formatting, Special and Checked are string dependency properties that default to
    /// null and have no callbacks, so this code-behind only stores them.
    /// </summary>
    public static readonly DependencyProperty DateFormatProperty =
        DependencyProperty.Register("DateFormat", typeof(string), typeof(TextField),
        new PropertyMetadata(null));

    public string? DateFormat {
        get { return (string?)GetValue(DateFormatProperty); }
        set { SetValue(DateFormatProperty, value); }
    }

    public static readonly DependencyProperty FormattingProperty =
        DependencyProperty.Register("Formatting", typeof(string), typeof(TextField),
        new PropertyMetadata(null));

    public string? Formatting {
        get { return (string?)GetValue(FormattingProperty); }
        set { SetValue(FormattingProperty, value); }
    }

    public static readonly DependencyProperty SpecialProperty =
        DependencyProperty.Register("Special", typeof(string), typeof(TextField),
        new PropertyMetadata(null));

    public string? Special {
        get { return (string?)GetValue(SpecialProperty); }
        set { SetValue(SpecialProperty, value); }
    }

    public static readonly DependencyProperty CheckedProperty =
        DependencyProperty.Register("Checked", typeof(string), typeof(TextField),
        new PropertyMetadata(null));

    public string? Checked {
        get { return (string?)GetValue(CheckedProperty); }
        set { SetValue(CheckedProperty, value); }
    }
}
