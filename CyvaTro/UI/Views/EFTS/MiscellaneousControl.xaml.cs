/*
 * Shows one stored string of the form letters, hyphen, rest as two inputs, a prefix chosen in
 * PrefixBox and free text in NumberBox, and joins them back when either is edited. Once the
 * DataContext is a DemographicBaseViewModel with an EftsFile, Value is bound to the view model's
 * cell for Field, Column and Row, and the two boxes are bound to this control's own Prefix and
 * Number. A change to Value is split into Prefix and Number while _isApplyingValue is set. An edit
 * to Prefix or Number rebuilds Value, which the binding then writes back to the view model.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.UI.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;

namespace CyvaTro.UI.Views.EFTS;

/// <summary>
/// Interaction logic for MiscellaneousControl.xaml
/// </summary>
public partial class MiscellaneousControl : UserControl
{
    public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field", typeof(string), typeof(MiscellaneousControl), new PropertyMetadata(string.Empty));
    public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(string), typeof(MiscellaneousControl), new PropertyMetadata(null));
    public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(MiscellaneousControl), new PropertyMetadata(0));
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(MiscellaneousControl), new PropertyMetadata(null, ValuePropertyChanged));

    public static readonly DependencyProperty PrefixProperty = DependencyProperty.Register("Prefix", typeof(string), typeof(MiscellaneousControl), new PropertyMetadata(null, InputPropertyChanged));
    public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(string), typeof(MiscellaneousControl), new PropertyMetadata(null, InputPropertyChanged));

    /// <summary>
    /// The default dictionary is one instance held by the metadata, so every control reads that
    /// same object until UpdatePrefixList assigns its own list.
    /// </summary>
    public static readonly DependencyProperty PrefixListProperty = DependencyProperty.Register("PrefixList", typeof(Dictionary<string, string>), typeof(MiscellaneousControl), new PropertyMetadata(new Dictionary<string, string>()));


    /// <summary>
    /// True only while ValuePropertyChanged writes Prefix and Number; without it, setting Prefix
    /// would rebuild Value from the old Number and re-enter ValuePropertyChanged.
    /// </summary>
    private bool _isApplyingValue;

    public MiscellaneousControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }
    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        // Nothing is bound until the context is a view model with a loaded EftsFile, so early
        // DataContext changes leave the control untouched.
        if (ViewModel?.EftsFile is null)
        {
            return;
        }

        var properties = new Model.EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);

        var isMandatory = properties.IsMandatory;

        // The boxes bind to this control (Source = this), so user edits pass through
        // InputPropertyChanged before they reach Value and the view model.
        PrefixBox.SetBinding(Selector.SelectedValueProperty, GetBinding(nameof(Prefix), isMandatory));
        NumberBox.SetBinding(TextBox.TextProperty, GetBinding(nameof(Number), isMandatory));

        // Binding Value fires ValuePropertyChanged with the stored cell text, which fills both
        // boxes.
        var Binding = ViewModel.CreateBinding(Field, Column, Row);
        SetBinding(ValueProperty, Binding);

        // Inside a MultiOccurrenceControl the parent sets IsEnabled for each row, so the per-field
        // Visibility and Enabled bindings are left out there.
        if (Helpers.VisualHelpers.FindAncestor<MultiOccurrenceControl>(this) is null)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Send, SetBindings);
        }
        // When SetBindings was queued above, it runs later and its Enabled binding replaces this
        // direct value.
        IsEnabled = properties.IsEnabled;
        UpdatePrefixList();
    }

    /// <summary>
    /// Binds to the DataContext indexers Visibility[Field, Column] and Enabled[Field, Column];
    /// Visibility is bound only when no local value is set, so a value given in XAML or code is
    /// kept.
    /// </summary>
    private void SetBindings()
    {
        var visibleBinding = new Binding
        {
            Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        var enabledBinding = new Binding
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            SetBinding(VisibilityProperty, visibleBinding);
        }

        SetBinding(IsEnabledProperty, enabledBinding);
    }

    private Binding GetBinding(string propertyPath, bool isMandatory)
    {
        var binding = new Binding
        {
            Path = new PropertyPath(propertyPath),
            Source = this,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        return binding;
    }

    #region Field

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }
    #endregion

    #region Column

    public string Column
    {
        get => (string)GetValue(ColumnProperty);
        set => SetValue(ColumnProperty, value);
    }
    #endregion

    #region Row

    public int Row
    {
        get => (int)GetValue(RowProperty);
        set => SetValue(RowProperty, value);
    }
    #endregion

    #region Value

    public string Value
    {
        get => (string)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>
    /// Splits Value with FormatRegex: "ABC-123" gives Prefix "ABC" and Number "123", "AB-C-D" gives
    /// "AB" and "C-D", while "123" or "1A-5" fail to match and clear both.
    /// </summary>
    private static void ValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is MiscellaneousControl control)
        {
            // Reset in finally so an exception while splitting cannot leave later user edits
            // ignored.
            control._isApplyingValue = true;
            try
            {
                if (control.Value is null)
                {
                    control.Prefix = null;
                    control.Number = null;
                }
                else
                {
                    var matches = FormatRegex().Match(control.Value);

                    if (matches.Success)
                    {
                        control.Prefix = matches.Groups["Prefix"].Value;
                        control.Number = matches.Groups["Number"].Value;
                    }
                    else
                    {
                        control.Prefix = null;
                        control.Number = null;
                    }
                }
            }
            finally
            {
                control._isApplyingValue = false;
            }
        }
    }
    #endregion

    #region Prefix
    public string Prefix
    {
        get => (string)GetValue(PrefixProperty);
        set => SetValue(PrefixProperty, value);
    }
    #endregion

    #region Number
    public string Number
    {
        get => (string)GetValue(NumberProperty);
        set => SetValue(NumberProperty, value);
    }
    #endregion

    /// <summary>
    /// When both parts are null or empty Value becomes null instead of "-"; with Prefix "X" and no
    /// Number it becomes "X-", which splits back to Prefix "X" and Number "".
    /// </summary>
    private static void InputPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is MiscellaneousControl control && !control._isApplyingValue)
        {
            control.Value = string.IsNullOrEmpty(control.Prefix) && string.IsNullOrEmpty(control.Number)
                ? null
                : $"{control.Prefix}-{control.Number}";
        }
    }

    #region PrefixList

    public Dictionary<string, string> PrefixList
    {
        get { return (Dictionary<string, string>)GetValue(PrefixListProperty); }
        private set { SetValue(PrefixListProperty, value); }
    }
    #endregion

    /// <summary>
    /// Each allowable-value entry is indexed as a pair: element 0 becomes the key and element 1 the
    /// display value. A repeated key makes ToDictionary throw. Without validation data, Field or
    /// Column, PrefixList keeps its current value.
    /// </summary>
    private void UpdatePrefixList()
    {
        if (ViewModel?.EftsFile?.Validation is not null)
        {
            if (!string.IsNullOrEmpty(Field) && !string.IsNullOrEmpty(Column))
            {
                var columnValidation = ViewModel.EftsFile.Validation[Field, Column];

                if (columnValidation?.Values?.AllowableValueCollection is not null)
                {
                    PrefixList = columnValidation.Values.AllowableValueCollection
                       .ToDictionary(innerList => innerList[0].ToString(),
                                     innerList => innerList[1].ToString()
                                    );
                }
            }
        }
    }

    /// <summary>
    /// Prefix is one or more letters in either case, up to the first hyphen; Number is everything
    /// after it, newlines included through Singleline.
    /// </summary>
    [GeneratedRegex("^(?<Prefix>[a-z]+)-(?<Number>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex FormatRegex();
}
