/*
 * Combo box bound to a single cell of the file, addressed by field, column and row, through
 * SelectedValue. Its items come from the view model's ItemsSource indexer binding, unless a
 * dictionary Table or an Entity list loaded asynchronously replaces them. Choosing a value copies
 * parts of the matching allowable-value entry into the fields named in the validation's copy list,
 * on the same row. Pressing Delete clears the selection.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using CyvaTro.Efts.Serialization;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using ComboBox = System.Windows.Controls.ComboBox;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;
using UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger;

namespace CyvaTro.UI.Views.EFTS;

public partial class ComboBoxControl : ComboBox, IDisposable
{    
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(nameof(Field), typeof(string), typeof(ComboBoxControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty =
        DependencyProperty.Register(nameof(Column), typeof(string), typeof(ComboBoxControl), new PropertyMetadata(null));

    public static readonly DependencyProperty RowProperty =
        DependencyProperty.Register(nameof(Row), typeof(int), typeof(ComboBoxControl), new PropertyMetadata(0));

    public static readonly DependencyProperty TableProperty =
        DependencyProperty.Register(nameof(Table), typeof(string), typeof(ComboBoxControl));

    public static readonly DependencyProperty EntityProperty =
        DependencyProperty.Register(nameof(Entity), typeof(string), typeof(ComboBoxControl));

    /// <summary>
    /// Set in OnDataContextChangedAsync; while null, selection changes skip the copy step.
    /// </summary>
    private CyvaTro.Efts.Serialization.ColumnValidation _columnValidation;

    public ComboBoxControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChangedAsync;
        SelectionChanged += OnSelectionChanged;
    }

    private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection, such as after Delete, leaves the copy targets holding their
        // previous values.
        if (SelectedValue == null)
        {
            return;
        }

        // For each copy target, the allowable-value entry keyed by the selected value is indexed
        // by the target's Index, and that element's text is written to the target's record type,
        // field, row and column.
        if (_columnValidation?.Values?.CopyToList != null)
        {
            foreach (var item in _columnValidation.Values?.CopyToList)
            {
                ViewModel.EftsFile[item.RecordType, item.Field, Row, item.Column] = _columnValidation.Values.AllowableValueCollection[
                        SelectedValue.ToString()!]![
                        item.Index]
                    .ToString();
            }
        }

        // Raising "ItemsSource" on the view model makes bindings to its ItemsSource indexer
        // re-read, so lists that depend on the copied values refresh.
        ViewModel?.RaisePropertyChanged(nameof(ItemsSource));
    }

    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    private void SetBindings()
    {
        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            var visibilityBinding = new Binding()
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };
            this.SetBinding(VisibilityProperty, visibilityBinding);
        }

        Binding enabledBinding = new Binding()
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        SetBinding(IsEnabledProperty, enabledBinding);
    }

    private void SetItemsSourceBinding()
    {
        Binding listSourceBinding = new Binding()
        {
            Path = new PropertyPath("ItemsSource[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,            
        };

        SetBinding(ItemsSourceProperty, listSourceBinding);
    }

    private async void OnDataContextChangedAsync(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile != null)
        {
            var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);

            var selectedValueBinding = ViewModel.CreateBinding(Field, Column, Row);
            SetBinding(SelectedValueProperty, selectedValueBinding);

            // This can only turn the control off: one already disabled in markup stays disabled
            // whatever the validation says.
            if (IsEnabled)
            {
                IsEnabled = controlProperties!.IsEnabled;
            }

            _columnValidation = ViewModel.EftsFile.Validation[Field, Column];
            var description = _columnValidation?.Description;

            if (!string.IsNullOrEmpty(description))
            {
                this.ToolTip = new ToolTip() { Content = description };
            }
        }

        // Awaiting the operation waits until SetBindings has run at Loaded priority, so the items
        // binding and list loads come after the visibility and enabled bindings. This part runs
        // even when no view model with a file is present.
        await this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetBindings));
        // The bound list holds only until UpdateItemSource or GetEntityListAsync assigns
        // ItemsSource directly, which replaces this one-way binding.
        SetItemsSourceBinding();

        if (!string.IsNullOrEmpty(Table) && ViewModel != null)
        {
            UpdateItemSource();
        }

        if (!string.IsNullOrEmpty(Entity) && ViewModel != null)
        {
            await GetEntityListAsync();
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.Key == Key.Delete)
        {
            // Setting SelectedIndex to -1 also clears SelectedValue, and through the two-way
            // SelectedValue binding the cell value as well.
            SelectedIndex = -1;
        }
    }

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

    public int Row
    {
        get => (int)GetValue(RowProperty);
        set => SetValue(RowProperty, value);
    }

    public string Table
    {
        get => (string)GetValue(TableProperty);
        set => SetValue(TableProperty, value);
    }

    public string Entity
    {
        get => (string)GetValue(EntityProperty);
        set => SetValue(EntityProperty, value);
    }

    public virtual void UpdateItemSource()
    {
        // The dictionary table is wrapped in a new observable dictionary each call, so every
        // update gives the control a fresh list.
        ItemsSource = new ObservableDictionary<string, string>(ViewModel.GetDictionaryTable(Table));
    }
    public async Task GetEntityListAsync()
    {
        // Entity lists are fetched asynchronously and assigned once the view model's task
        // completes, replacing any Table list set just before.
        ItemsSource = new ObservableDictionary<string, string>(await ViewModel.GetEntityTableAsync(Entity));
    }

    public void Dispose()
    {

    }
}
