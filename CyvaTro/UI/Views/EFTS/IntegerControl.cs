/*
 * Edits an integer cell of the view model, chosen by Field and Column, through an up-down control.
 * On a DataContext change it binds Value through IntegerToStringConverter and sets the initial
 * enabled state from the validation entry. Visibility and enabled bindings are then added at
 * Loaded priority.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CyvaTro.UI.Converters;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls.Toolkit;

namespace CyvaTro.UI.Views.EFTS;

/// <summary>
/// Interaction logic for IntegerControl.xaml
/// </summary>
public partial class IntegerControl : IntegerUpDown
{
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(
            nameof(Field), typeof(string), typeof(IntegerControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(
            nameof(Column), typeof(string), typeof(IntegerControl), new PropertyMetadata(null));

    public IntegerControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    public DemographicBaseViewModel? ViewModel => DataContext as DemographicBaseViewModel;

    /// <summary>
    /// Does nothing unless the DataContext is a DemographicBaseViewModel with an EftsFile.
    /// </summary>
    private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        var properties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);

        var binding = ViewModel.CreateBinding(Field, Column);
        // The view-model cell is handled as text, and the converter maps it to and from the
        // control's integer Value.
        binding.Converter = new IntegerToStringConverter();
        SetBinding(ValueProperty, binding);
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);

        // This value is replaced once SetBindings attaches the Enabled binding.
        IsEnabled = properties.IsEnabled;
    }

    private void SetBindings()
    {
        // A Visibility that is already set or bound in markup is left alone; otherwise it follows
        // the Visibility indexer of the DataContext for this Field and Column.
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
