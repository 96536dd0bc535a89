/*
 * Shows the name of the validation entry for a Field and an optional Column. It falls back to the
 * mnemonic from MnemonicInformation when no entry or name is available, as when no view model is
 * attached. Text is computed on every read, so it is refreshed by raising PropertyChanged whenever
 * Field, Column or the DataContext changes. Visibility and enabled bindings are added at Loaded
 * priority.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CyvaTro.Efts.Model;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public partial class LabelControl : INotifyPropertyChanged
{
    /// <summary>
    /// Field and Column share FieldChangedCallback, so changing either one re-reads the label text.
    /// </summary>
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(
            nameof(Field), typeof(string), typeof(LabelControl), new PropertyMetadata(string.Empty, FieldChangedCallback));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(
            nameof(Column), typeof(string), typeof(LabelControl), new PropertyMetadata(null, FieldChangedCallback));

    public LabelControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        // Unlike the editing controls, this sets no local IsEnabled and leaves that to the
        // deferred Enabled binding.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);
        // Raised at once so the label shows the entry name as soon as the view model arrives.
        OnPropertyChanged(nameof(Text));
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

    public DemographicBaseViewModel? ViewModel => DataContext as DemographicBaseViewModel;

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

    private static void FieldChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
    {
        (dependencyObject as LabelControl)?.OnPropertyChanged(nameof(Text));
    }

    public string? Text => Description;

    private string? Description
    {
        get
        {
            // A null Column means a field-level label, looked up by Field alone; otherwise the
            // column-level entry for Field and Column is used.
            if (Column == null)
            {
                // The ?. chain yields null when the view model, file or validation is missing, and
                // the IsNullOrEmpty check below then picks the mnemonic fallback.
                var fieldValidation = ViewModel?.EftsFile?.Validation?[Field]!;

                return string.IsNullOrEmpty(fieldValidation?.Name) ? GetDesignTimeLabel() : fieldValidation?.Name;
            }
            else
            {
                var columnValidation = ViewModel?.EftsFile?.Validation?[Field, Column]!;
                return string.IsNullOrEmpty(columnValidation?.Name) ? GetDesignTimeLabel() : columnValidation?.Name;
            }
        }
    }
    
    /// <summary>
    /// Builds the fallback text from Field and Column alone, so it works without any view model.
    /// </summary>
    private string? GetDesignTimeLabel()
    {
        var mnemonic = new MnemonicInformation(Field, Column);
        return mnemonic.Mnemonic;
    }

    public new event PropertyChangedEventHandler? PropertyChanged;

    protected new virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
