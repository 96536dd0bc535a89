/*
 * A check box bound to one field and column of the EFTS file through the DemographicBaseViewModel
 * in its data context. When a view model with a file arrives, IsChecked is bound to the column
 * through BooleanToYesConverter and the enabled state is taken from the column's control
 * properties. After loading, Visibility and IsEnabled are bound to the view model's entries for
 * that field and column.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.UI.Converters;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace CyvaTro.UI.Views.EFTS;

public partial class CheckBoxControl : CheckBox
{
    public CheckBoxControl()
    {
        InitializeComponent();

        DataContextChanged += OnDataContextChanged;
    }

    public DemographicBaseViewModel? ViewModel => DataContext as DemographicBaseViewModel;

    /// <summary>
    /// Returns early until the view model has a file. Field and Column must be set by then, because
    /// changing them later does not rebind.
    /// </summary>
    private void OnDataContextChanged(Object sender, DependencyPropertyChangedEventArgs args)
    {
        if (null == this.ViewModel?.EftsFile)
            return;

        EftsControlProperties properties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
        
        // Set the value
        Binding binding = ViewModel.CreateBinding(Field, Column);
        binding.Converter = new BooleanToYesConverter();
        // Replaces any earlier IsChecked binding, so a new data context rebinds to the new view
        // model's column.
        this.SetBinding(IsCheckedProperty, binding);

        // Set visible and enable triggers
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetBindings));

        // This local value holds only until the queued SetBindings replaces it with the Enabled
        // binding.
        IsEnabled = properties.IsEnabled;
    }

    private void SetBindings()
    {
        // Keeps a Visibility set explicitly on the control instead of binding it.
        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            var visibleBinding = new Binding
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            SetBinding(VisibilityProperty, visibleBinding);
        }

        var enableBinding = new Binding
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };
        SetBinding(IsEnabledProperty, enableBinding);
    }

    #region Dependency Properties

    #region Field

    /// <summary>
    /// Column Field Dependency Property
    /// </summary>
    public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field", typeof(string), typeof(CheckBoxControl),
            new PropertyMetadata(string.Empty));

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }

    #endregion

    #region Column

    /// <summary>
    /// Column Column Dependency Property
    /// </summary>
    public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(string), typeof(CheckBoxControl),
            new PropertyMetadata(null));

    public string Column
    {
        get => (string)GetValue(ColumnProperty);
        set => SetValue(ColumnProperty, value);
    }
    #endregion

    #endregion
}
