/*
 * Lists the rows of one multi-occurrence field of the view model's EftsFile as a ListBox, where
 * each row is a SubField holding one InformationItem per validation column. Initialize runs on
 * Loaded and on every DataContext change. It takes the field and its validation, sets a filter on
 * the collection's default view, adds a blank row when the view is empty, and refreshes
 * AddEnabled. After loading, adding or deleting, ConvertInformationItems is queued on the
 * dispatcher. It finds the cell editors still holding an InformationItem, points them at the view
 * model with Field, Column and Row, sets their enabled state per row and forwards their LostFocus
 * as CellLostFocus. The add and delete commands honour CanAddRemove, the occurrence maximum,
 * disabled rows and child validation errors.
 */
using Validation = System.Windows.Controls.Validation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;
using CyvaTro.UI.Helpers;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS;

/// <summary>
/// Interaction logic for MultiOccurrenceControl.xaml
/// </summary>
public partial class MultiOccurrenceControl : ListBox
{
    public List<string> Headings { get; private set; } = new List<string>();

    /// <summary>
    /// Identifies the <see cref="Field"/> dependency property
    /// </summary>
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register("Field", typeof(string), typeof(MultiOccurrenceControl), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Identifies the <see cref="AddEnabled"/> dependency property
    /// </summary>
    public static readonly DependencyProperty AddEnabledProperty =
        DependencyProperty.Register("AddEnabled", typeof(bool), typeof(MultiOccurrenceControl), new PropertyMetadata(true));

    /// <summary>
    /// Identifies the <see cref="CanAddRemove"/> dependency property
    /// </summary>
    public static readonly DependencyProperty CanAddRemoveProperty =
        DependencyProperty.Register("CanAddRemove", typeof(bool), typeof(MultiOccurrenceControl), new PropertyMetadata(true));

    #region DisabledRows
    public static readonly DependencyProperty DisabledRowsProperty =
        DependencyProperty.Register("DisabledRows", typeof(ObservableCollection<int>), typeof(MultiOccurrenceControl), new PropertyMetadata(null));
    #endregion

    #region HideDisabled
    public static readonly DependencyProperty HideDisabledProperty =
        DependencyProperty.Register("HideDisabled", typeof(bool), typeof(MultiOccurrenceControl), new PropertyMetadata(false));
    #endregion
    /// <summary>
    /// Initializes a new instance of the MultiOccurrenceControl class.
    /// </summary>
    public MultiOccurrenceControl()
    {
        InitializeComponent();
        // The registered default is null, so each instance creates its own collection here unless
        // XAML already supplied one.
        DisabledRows ??= new ObservableCollection<int>();

        Loaded += MultiOccurrenceControl_Loaded;
        DataContextChanged += MultiOccurrenceControl_DataContextChanged;
    }

    private void MultiOccurrenceControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not MultiOccurrenceControl)
        {
            return;
        }

        Initialize();
        // Queued so it runs after the Loaded handler returns, over the editor controls present
        // when the dispatcher reaches it.
        Dispatcher.BeginInvoke(DispatcherPriority.Send, ConvertInformationItems);
    }

    private void MultiOccurrenceControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        Initialize();
    }

    /// <summary>
    /// Gets the <see cref="DemographicBaseViewModel"/> instance for this control.
    /// </summary>
    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    /// <summary>
    /// Gets or sets the <see cref="FieldValidation"/> instance for this control.
    /// </summary>
    public FieldValidation FieldValidation { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="Field"/> value for the current <see cref="MultiOccurrenceControl"/>.
    /// </summary>
    public string Field
    {
        get { return (string)GetValue(FieldProperty); }
        set { SetValue(FieldProperty, value); }
    }

    public bool AddEnabled
    {
        get { return (bool)GetValue(AddEnabledProperty); }
        set { SetValue(AddEnabledProperty, value); }
    }

    public bool CanAddRemove
    {
        get { return (bool)GetValue(CanAddRemoveProperty); }
        set { SetValue(CanAddRemoveProperty, value); }
    }

    public ObservableCollection<int> DisabledRows
    {
        get { return (ObservableCollection<int>)GetValue(DisabledRowsProperty); }
        set { SetValue(DisabledRowsProperty, value); }
    }

    public bool HideDisabled
    {
        get { return (bool)GetValue(HideDisabledProperty); }
        set { SetValue(HideDisabledProperty, value); }
    }

    /// <summary>
    /// _filtered is the default view of _field, shared with anything else that asks
    /// CollectionViewSource for that collection's default view, so its Filter applies there too.
    /// </summary>
    private Field _field;
    private ICollectionView _filtered;

    private ICommand _deleteItemCommand;
    /// <summary>
    /// Selects the row that owns the clicked item so RemoveRow acts on that row; without a parent
    /// row, the current selection is removed.
    /// </summary>
    public ICommand DeleteItemCommand => _deleteItemCommand ??= new RelayCommand<InformationItem>(item =>
    {
        if (item?.ParentSubField != null)
        {
            SelectedItem = item.ParentSubField;
        }

        RemoveRow();
        Dispatcher.BeginInvoke(DispatcherPriority.Send, ConvertInformationItems);
    });

    private ICommand _addItemCommand;
    public ICommand AddItemCommand => _addItemCommand ??= new RelayCommand(() =>
    {
        // Adding is refused while any child editor reports a validation error, and also when the
        // last row is still blank (IsNull), so repeated clicks do not stack empty rows.
        if (IsValid(this))
        {
            if (_filtered.SourceCollection is ICollection<SubField> source)
            {
                if (source.Count > 0 && source.Last().IsNull())
                {
                    return;
                }

                AddRow();
                Dispatcher.BeginInvoke(DispatcherPriority.Send, ConvertInformationItems);
            }
        }
    });

    public event EventHandler CellLostFocus;

    private void Initialize()
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        // ItemsSource is cleared before _filtered is replaced, so the list is never left showing
        // the old view with the new field.
        ItemsSource = null;

        _field = ViewModel.EftsFile[Field];
        FieldValidation = ViewModel.EftsFile.Validation[Field];

        Headings = FieldValidation.Columns.Select(x => x.Name).ToList();

        _filtered = CollectionViewSource.GetDefaultView(_field);
        _filtered.Filter = Filter;

        // IsEmpty is checked after filtering, so a field whose rows are all hidden as disabled
        // also gets a new blank row.
        if (_filtered.IsEmpty)
        {
            AddRow();
        }

        ItemsSource = _filtered;

        AddEnabled = IsAddEnabled();

        Dispatcher.BeginInvoke(DispatcherPriority.Send, SetBindings);
    }

    private void SetBindings()
    {
        var visibleBinding = new Binding
        {
            Path = new PropertyPath("Visibility[(0),(1)]", Field, null),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        var enabledBinding = new Binding
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, null),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            SetBinding(VisibilityProperty, visibleBinding);
        }

        SetBinding(IsEnabledProperty, enabledBinding);
    }

    /// <summary>
    /// Hides a SubField whose Index is in DisabledRows only while HideDisabled is set; any other
    /// item is always shown.
    /// </summary>
    private bool Filter(object obj)
    {
        if (HideDisabled)
        {
            if (obj is SubField subField)
            {
                return !DisabledRows.Contains(subField.Index);
            }
        }

        return true;
    }

    private void AddRow()
    {
        if (!CanAddRemove)
        {
            return;
        }

        // The new row's index is the current row count, so a field with 2 rows gets a row with
        // index 2, and it receives one empty InformationItem for each validation column.
        var subfield = new SubField(_field, ViewModel.EftsFile[Field].Count);

        foreach (var column in FieldValidation.Columns)
        {
            subfield.Add(new InformationItem(subfield, column.ColumnNumber.Value));
        }

        ViewModel.EftsFile[Field].Add(subfield);

        AddEnabled = IsAddEnabled();
    }

    private void RemoveRow()
    {
        if (!CanAddRemove)
        {
            return;
        }

        // Enabled is a nullable flag: false stops removal, while null lets it continue.
        if (SelectedIndex < 0 || SelectedIndex > Items.Count || !FieldValidation.Enabled == true)
        {
            return;
        }
        else if (!HideDisabled && DisabledRows.Contains(SelectedIndex))
        {
            return;
        }

        if (SelectedItem is SubField subField)
        {
            // Removes by the row's own Index rather than its position in the filtered list, then
            // rebuilds the view.
            _field.RemoveAt(subField.Index);
        }

        Initialize();
    }

    /// <summary>
    /// Four passes, one per editor type, each doing the same rewiring. Field, Column and Row are
    /// set before DataContext because MiscellaneousControl reads them when its DataContext changes.
    /// After this pass DataContext is the view model, so a later pass skips the editor and does not
    /// attach LostFocus twice. Enabled here requires the field and column flags to be exactly true
    /// and the row not to be in DisabledRows; null counts as disabled.
    /// </summary>
    private void ConvertInformationItems()
    {
        foreach (var textbox in this.FindVisualChildren<TextBoxControl>())
        {
            if (textbox.DataContext is InformationItem child)
            {
                var validation = ViewModel.EftsFile.Validation[Field];
                var columnValidation = validation.Columns[child.ColumnNumber];

                textbox.Field = Field;
                textbox.Column = columnValidation.Column;
                textbox.Row = child.ParentSubField.Index;
                textbox.DataContext = ViewModel;
                textbox.IsEnabled = validation.Enabled == true && columnValidation.Enabled == true && !DisabledRows.Contains(child.ParentSubField.Index);
                textbox.LostFocus += Input_LostFocus;
            }
        }

        foreach (var dateControl in this.FindVisualChildren<DateControl>())
        {
            if (dateControl.DataContext is InformationItem child)
            {
                var validation = ViewModel.EftsFile.Validation[Field];
                var columnValidation = validation.Columns[child.ColumnNumber];

                dateControl.Field = Field;
                dateControl.Column = columnValidation.Column;
                dateControl.Row = child.ParentSubField.Index;
                dateControl.DataContext = ViewModel;
                dateControl.IsEnabled = validation.Enabled == true && columnValidation.Enabled == true && !DisabledRows.Contains(child.ParentSubField.Index);
                dateControl.LostFocus += Input_LostFocus;
            }
        }

        foreach (var comboBox in this.FindVisualChildren<ComboBoxControl>())
        {
            if (comboBox.DataContext is InformationItem child)
            {
                var validation = ViewModel.EftsFile.Validation[Field];
                var columnValidation = validation.Columns[child.ColumnNumber];

                comboBox.Field = Field;
                comboBox.Column = columnValidation.Column;
                comboBox.Row = child.ParentSubField.Index;
                comboBox.DataContext = ViewModel;
                comboBox.IsEnabled = validation.Enabled == true && columnValidation.Enabled == true && !DisabledRows.Contains(child.ParentSubField.Index);
                comboBox.LostFocus += Input_LostFocus;
            }
        }

        foreach (var misc in this.FindVisualChildren<MiscellaneousControl>())
        {
            if (misc.DataContext is InformationItem child)
            {
                var validation = ViewModel.EftsFile.Validation[Field];
                var columnValidation = validation.Columns[child.ColumnNumber];

                misc.Field = Field;
                misc.Column = columnValidation.Column;
                misc.Row = child.ParentSubField.Index;
                misc.DataContext = ViewModel;
                // Set after DataContext so it overrides the IsEnabled that MiscellaneousControl
                // derives in its own DataContext handler.
                misc.IsEnabled = validation.Enabled == true && columnValidation.Enabled == true && !DisabledRows.Contains(child.ParentSubField.Index);
                misc.LostFocus += Input_LostFocus;
            }
        }
    }

    private void Input_LostFocus(object sender, RoutedEventArgs e)
    {
        // The editor that lost focus is passed on as the sender.
        CellLostFocus?.Invoke(sender, System.EventArgs.Empty);
    }

    private bool IsValid(DependencyObject obj)
    {
        // The dependency object is valid if it has no errors and all
        // of its children (that are dependency objects) are error-free.
        return !Validation.GetHasError(obj) &&
        obj.FindVisualChildren<TextBoxControl>().All(IsValid) &&
        obj.FindVisualChildren<ComboBoxControl>().All(IsValid) &&
        obj.FindVisualChildren<DateControl>().All(IsValid) &&
        obj.FindVisualChildren<MiscellaneousControl>().All(IsValid);
    }

    private bool IsAddEnabled()
    {
        // For example, with Maximum 3 and 3 rows, adding is off; a null Enabled also turns it off.
        if (ViewModel.EftsFile[Field].Count < FieldValidation.Occurrences.Maximum &&
            FieldValidation.Enabled == true)
        {
            return CanAddRemove;
        }

        return false;
    }
}
