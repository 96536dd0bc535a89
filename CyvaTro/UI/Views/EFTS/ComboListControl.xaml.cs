/*
 * Editable combo box whose text is bound to one field and column of the loaded file. On a data
 * context change it binds Text, sets the enabled state from validation, loads items from the named
 * Table and adds the description as a tooltip. Visibility and enabled bindings are attached later,
 * at Loaded dispatcher priority. When loaded, the template's editable text box takes its maximum
 * length and upper-casing from the same validation entry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CyvaTro.Efts;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using ComboBox = System.Windows.Controls.ComboBox;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;

namespace CyvaTro.UI.Views.EFTS;

public partial class ComboListControl : ComboBox
{    
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(nameof(Field), typeof(string), typeof(ComboListControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(nameof(Column), typeof(string), typeof(ComboListControl), new PropertyMetadata(null));

    public static readonly DependencyProperty TableProperty =
        DependencyProperty.Register(nameof(Table), typeof(string), typeof(ComboListControl));

    public ComboListControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        Loaded += OnLoaded;
    }
    
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile is null)
        {
            return;
        }

        var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
        var controlValidation = ViewModel.EftsFile.Validation[Field, Column];

        var binding = ViewModel.CreateBinding(Field, Column);
        // The value goes through Text rather than SelectedValue, so whatever is typed or shown is
        // what is written back.
        this.SetBinding(TextProperty, binding);       

        // The deferred SetBindings runs after the IsEnabled assignment below and replaces it with
        // a binding.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetBindings));

        IsEnabled = controlProperties.IsEnabled;

        UpdateItemSource();

        var description = controlValidation?.Description;

        if (!string.IsNullOrEmpty(description))
        {
            ToolTip = new ToolTip { Content = description };
        }
    }

    private void SetBindings()
    {        
        // Visibility is bound only when markup has not set a local value, so an explicit
        // Visibility wins. Field and Column fill the indexer arguments, so the path reads the data
        // context's Visibility indexer with those two keys.
        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            var visibilityBinding = new Binding()
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            this.SetBinding(VisibilityProperty, visibilityBinding);
        }

        // Unlike visibility, enabled state is always bound, overriding the value set in
        // OnDataContextChanged.
        var enabledBinding = new Binding()
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged          
        };

        SetBinding(IsEnabledProperty, enabledBinding);
    }
    
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Only the default editable template part is adjusted; without it, length and casing are
        // not applied. This handler expects ViewModel and its file to be set.
        if (Template.FindName("PART_EditableTextBox", this) is not TextBox textBox)
        {
            return;
        }

        var validation = ViewModel.EftsFile.Validation[Field, Column];

        if (validation is null)
        {
            return;
        }

        // MaxLength is changed only when the validation defines a maximum length.
        if (validation.Length?.Maximum is {} maximum)
        {
            textBox.MaxLength = maximum;
        }

        if (validation.UpperCase.GetValueOrDefault())
        {
            textBox.CharacterCasing = CharacterCasing.Upper;
        }
    }

    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }

    public string Column
    {
        get => (string)GetValue(ColumnProperty);
        set => SetValue(ColumnProperty, value);
    }

    public string Table
    {
        get => (string)GetValue(TableProperty);
        set => SetValue(TableProperty, value);
    }

    /// <summary>
    /// With no Table name the item list is left unchanged.
    /// </summary>
    public virtual void UpdateItemSource()
    {
        if (!string.IsNullOrEmpty(Table))
        {
            ItemsSource = ViewModel.GetListTable(Table);
        }
    }
}
