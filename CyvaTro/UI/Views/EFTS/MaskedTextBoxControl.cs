/*
 * Masked text editor for a view-model cell chosen by Field and Column. On a DataContext change it
 * binds Value and applies max length, upper casing, mask and tooltip from the validation entry. It
 * then binds Mask to the view model's Mask indexer and adds visibility and enabled bindings at
 * Loaded priority. A click on an empty box puts the caret at the start. Losing focus re-runs only
 * the Length rules on the Value binding against the displayed text and replaces that binding's
 * validation errors with their results.
 */
using Validation = System.Windows.Controls.Validation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using CyvaTro.Extensions;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls.Toolkit;

namespace CyvaTro.UI.Views.EFTS;

/// <summary>
/// Interaction logic for MaskedTextBoxControl.xaml
/// </summary>
public partial class MaskedTextBoxControl : MaskedTextBox
{
    /// <summary>
    /// Field defaults to null here, unlike the other EFTS controls.
    /// </summary>
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(
            nameof(Field), typeof(string), typeof(MaskedTextBoxControl), new PropertyMetadata(null));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(
            nameof(Column), typeof(string), typeof(MaskedTextBoxControl), new PropertyMetadata(null));

    public MaskedTextBoxControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        PreviewMouseDown += OnPreviewMouseDown;
        LostKeyboardFocus += OnLostKeyboardFocus;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public DemographicBaseViewModel? ViewModel => DataContext as DemographicBaseViewModel;

    /// <summary>
    /// Value is bound before SetProperties and SetMaskedBinding read the validation entry, and the
    /// Field/Column indexer bindings are deferred to Loaded priority.
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        var valueBinding = ViewModel.CreateBinding(Field, Column);
        SetBinding(ValueProperty, valueBinding);
        SetProperties();
        SetMaskedBinding();

        var properties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
        IsEnabled = properties.IsEnabled;
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);
    }

    private void SetProperties()
    {
        // The lookup can yield null despite the null-forgiving operator; in that case none of the
        // entry's settings are applied.
        var column = ViewModel!.EftsFile!.Validation[Field, Column]!;
        if (column == null)
        {
            return;
        }

        // Only the maximum of the length range is applied; a minimum is left to the Length rule
        // checked on focus loss.
        int? length = column.Length?.Maximum;

        if (length != null)
        {
            MaxLength = length.Value;
        }

        // A null UpperCase counts as false, and in that case the casing is not changed from its
        // current value.
        if (column.UpperCase.GetValueOrDefault())
        {
            CharacterCasing = CharacterCasing.Upper;
        }

        // SetMaskedBinding, called right after this method, replaces this local Mask with a
        // binding to the view model.
        Mask = column.Mask;
        var description = column.Description;
        if (string.IsNullOrEmpty(description))
        {
            return;
        }

        // A tooltip is only attached when the entry has a non-empty description.
        ToolTip = new ToolTip { Content = description };
    }

    private void SetBindings()
    {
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

    private void SetMaskedBinding()
    {
        var maskedBinding = new Binding
        {
            Path = new PropertyPath("Mask[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
        };
        SetBinding(MaskProperty, maskedBinding);
    }

    /// <summary>
    /// Only set the cursor position to the first character if the user has not entered anything.
    /// This allows the user to enter data anywhere in the textbox.
    /// </summary>
    private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        // When Value is non-null the click goes through normally, so the caret lands where the
        // user clicked.
        var control = sender as MaskedTextBoxControl;

        if (control?.Value != null)
        {
            return;
        }

        control?.Focus();
        control?.Select(0, 0);
        // Marking the event handled stops the default caret placement from moving the caret away
        // from position 0.
        e.Handled = true;
    }

    /// <summary>
    /// Used to refresh the validations performed on this field. This is used when this field has the Length validation.
    /// This validation depends on this field, but may fail without this method.
    /// </summary>
    private void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        var bindingExpression = BindingOperations.GetBindingExpression(sender as DependencyObject, ValueProperty);
        // The rules check the displayed text with special characters removed and trimmed, not the
        // bound Value.
        var value = Text.RemoveSpecialChars().Trim();

        if (bindingExpression != null)
        {
            var binding = bindingExpression.ParentBinding;
            var errors = new List<ValidationError>();
            foreach (var rule in binding.ValidationRules)
            {
                // Matches only EftsValidationRule instances whose ValidationFunction is a Length
                // check; all other rules are skipped.
                if (rule is EftsValidationRule { ValidationFunction: Length } lengthRule)
                {
                    var validationResult = lengthRule.Validate(value, CultureInfo.InvariantCulture);
                    if (!validationResult.IsValid)
                    {
                        var error = new ValidationError(lengthRule, bindingExpression, validationResult.ErrorContent, null);
                        errors.Add(error);
                    }
                }
            }

            // ClearInvalid removes every error on the Value binding, including those from other
            // rules, and then only the Length failures just found are marked again.
            Validation.ClearInvalid(bindingExpression);
            foreach (var error in errors)
            {
                Validation.MarkInvalid(bindingExpression, error);
            }
        }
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
}
