/*
 * Edits a height as a feet box and an inches box while exposing a single string Value bound to the
 * view-model cell chosen by Field and Column. When the DataContext becomes a
 * DemographicBaseViewModel with an EftsFile, the boxes are bound two-way to this control's own
 * Feet and Inches, and Value is bound to the view model. Visibility and enabled bindings are added
 * later, at Loaded priority. A Value arriving from the source is split into Feet and Inches, and
 * an edit to either box recombines them into Value. ValueChangedFromUI keeps the resulting
 * property callback from splitting that value again.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public partial class HeightTextControl : INotifyPropertyChanged
{
    /// <summary>
    /// Field and Column together select both the validation entry and the view-model cell; Field
    /// defaults to an empty string and Column to null.
    /// </summary>
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(
            nameof(Field), typeof(string), typeof(HeightTextControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(
            nameof(Column), typeof(string), typeof(HeightTextControl), new PropertyMetadata(null));

    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(
            nameof(Value), typeof(string), typeof(HeightTextControl), new PropertyMetadata(null, OnValuePropertyChanged));

    /// <summary>
    /// Feet and Inches are held apart from Value so that a partial entry, such as feet alone, can
    /// be shown and edited.
    /// </summary>
    private string? _feet;
    private string? _inches;

    public HeightTextControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    public DemographicBaseViewModel? ViewModel => DataContext as DemographicBaseViewModel;

    /// <summary>
    /// Returns without binding anything when the DataContext is not a DemographicBaseViewModel or
    /// has no EftsFile, so every later step can rely on both being present.
    /// </summary>
    private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        var properties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
        var isMandatory = properties.IsMandatory;

        // The boxes bind to this control, not to the view model; only Value reaches the view
        // model.
        FeetBox.SetBinding(TextBox.TextProperty, GetBinding(nameof(Feet), isMandatory));
        InchBox.SetBinding(TextBox.TextProperty, GetBinding(nameof(Inches), isMandatory));

        var binding = ViewModel.CreateBinding(Field, Column);
        SetBinding(ValueProperty, binding);
        // Deferring to Loaded priority lets this dispatcher work finish before the Field/Column
        // indexer bindings are created.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);

        // This local IsEnabled holds only until SetBindings replaces it with the Enabled binding.
        IsEnabled = properties.IsEnabled;
    }

    private void SetBindings()
    {
        // ReadLocalValue returns UnsetValue only when Visibility has neither a local value nor a
        // binding, so a Visibility given in markup is kept.
        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            var visibilityBinding = new Binding
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };
            SetBinding(VisibilityProperty, visibilityBinding);
        }

        var enabledBinding = new Binding
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        };
        SetBinding(IsEnabledProperty, enabledBinding);
    }

    /// <summary>
    /// Builds a two-way binding to a property of this control that updates on every keystroke, with
    /// a mandatory-value rule attached when required.
    /// </summary>
    private Binding GetBinding(string propertyPath, bool isMandatory)
    {
        var binding = new Binding
        {
            Path = new PropertyPath(propertyPath),
            Source = this,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Mode = BindingMode.TwoWay,
        };

        if (isMandatory)
        {
            // The null-forgiving access holds because this is only reached after the EftsFile null
            // check in OnDataContextChanged.
            var mandatory = new Mandatory(ViewModel!.EftsFile!.Validation[Field, Column]!, ViewModel.EftsFile);
            binding.ValidationRules.Add(new EftsValidationRule(mandatory));
        }

        return binding;
    }

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }

    public string? Column
    {
        get => (string?)GetValue(ColumnProperty);
        set => SetValue(ColumnProperty, value);
    }

    /// <summary>
    /// Splits a source value by length: "6" gives feet 6 and no inches, "07" gives no feet and
    /// inches "07", and "510" gives feet 5 and inches "10". Characters after the third are ignored,
    /// and a value that fails to parse leaves both boxes unchanged.
    /// </summary>
    private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        var newValue = e.NewValue as string;

        if (source is not HeightTextControl control)
        {
            return;
        }

        // Skipped for echoes of Feet or Inches edits; otherwise typing inches "5" after feet "5"
        // would set Value to "505" and rewrite the box to "05" mid-typing.
        if (!control.ValueChangedFromUI)
        {
            if (newValue == null)
            {
                control.Feet = null;
                control.Inches = null;
            }
            else if (newValue.Length == 1 && int.TryParse(newValue.Substring(0, 1), out int feet))
            {
                control.Feet = feet.ToString();
                control.Inches = null;
            }
            else if (newValue.Length == 2 && int.TryParse(newValue.Substring(0, 2), out int inches))
            {
                control.Feet = null;
                control.Inches = inches.ToString("D2");
            }
            else if (newValue.Length >= 3 && int.TryParse(newValue.Substring(0, 1), out int feetPart) && int.TryParse(newValue.Substring(1, 2), out int inchesPart))
            {
                control.Feet = feetPart.ToString();
                control.Inches = inchesPart.ToString("D2");
            }
        }

        // Cleared after every callback so that the next change from the source is split again.
        control.ValueChangedFromUI = false;
    }

    public string? Value
    {
        get => (string?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public bool ValueChangedFromUI { get; set; }

    public string? Feet
    {
        get => _feet;
        set
        {
            // The equality guard stops a binding writing the same text back from raising
            // PropertyChanged and resetting Value.
            if (_feet == value)
            {
                return;
            }

            _feet = value;
            OnPropertyChanged();

            // Moves focus to the inches box once a positive feet value is typed there; "0" or
            // non-numeric text keeps focus in place.
            if (int.TryParse(value, out var feetValue) && feetValue > 0 && FeetBox.IsFocused)
            {
                InchBox.Focus();
            }

            ValueChangedFromUI = true;
            // Recombines the parts: feet "5" with inches "3" gives "503", inches "7" alone gives
            // "07", and feet "5" alone gives "5".
            Value = Feet + Inches?.PadLeft(2, '0');
        }
    }

    public string? Inches
    {
        get => _inches;
        set
        {
            if (_inches == value)
            {
                return;
            }

            _inches = value;
            OnPropertyChanged();
            ValueChangedFromUI = true;
            Value = Feet + Inches?.PadLeft(2, '0');
        }
    }

    /// <summary>
    /// The box bindings created in GetBinding listen to this event for Feet and Inches changes.
    /// </summary>
    public new event PropertyChangedEventHandler? PropertyChanged;

    internal new virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Pads a single inches digit on leaving the box, so "3" shows as "03"; the setter has already
    /// padded it the same way into Value.
    /// </summary>
    private void InchBox_LostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox && Inches?.Length == 1)
        {
            Inches = Inches?.PadLeft(2, '0');
        }
    }
}
