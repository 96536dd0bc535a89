/*
 * Shows one repeating field of the loaded file as an editable grid. When a view model with a file
 * becomes the data context, the control looks up the field's validation entry and makes sure the
 * field exists on the first demographic record. It then binds the field's sub-field rows as items
 * and builds one column per validation column. Each column is a combo box when allowable values
 * exist, a date picker for char type "D", and a text box otherwise. Rows left entirely blank are
 * refused when their edit ends. Losing focus passes each row's value to the view model's
 * RaiseApplicableProperties.
 */
using Validation = System.Windows.Controls.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;
using CyvaTro.UI.Behavior;
using CyvaTro.UI.Converters;
using CyvaTro.UI.Helpers;
using CyvaTro.UI.ViewModel;
using DataGrid = System.Windows.Controls.DataGrid;

namespace CyvaTro.UI.Views.EFTS;

public partial class ColumnDataGridControl : DataGrid, INotifyPropertyChanged
{
    public static readonly DependencyProperty FieldProperty =
        DependencyProperty.Register(nameof(Field), typeof(string), typeof(ColumnDataGridControl), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Assigned in OnDataContextChanged from the file's validation lookup; it stays null until a
    /// view model with a file arrives, and may be set to null there when the field has no
    /// validation entry.
    /// </summary>
    private CyvaTro.Efts.Serialization.FieldValidation _fieldValidation = null!;

    public ColumnDataGridControl()
    {
        InitializeComponent();
        // Columns and items are built only when the data context changes, so the grid stays empty
        // until a view model is assigned.
        DataContextChanged += OnDataContextChanged;
        LostFocus += OnLostFocus;
        RowEditEnding += OnRowEditEnding;
    }

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }

    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        // Without a view model carrying a file there is nothing to look up, so any earlier columns
        // and items are left in place.
        if (ViewModel?.EftsFile is null)
        {
            return;
        }

        _fieldValidation = ViewModel.EftsFile.Validation[Field];

        // A field missing from validation leaves the grid unbound.
        if (_fieldValidation is null)
        {
            return;
        }

        // Row and column headers are switched on only for multi-column fields; single-column
        // fields keep whatever the markup set.
        if (_fieldValidation.Columns.Count > 1)
        {
            HeadersVisibility = DataGridHeadersVisibility.All;
        }

        var typeRecord = ViewModel.EftsFile.Demographics[0];
        // A missing field is created on the first demographic record, which requires at least one
        // demographic record and a RecordNumber on the validation entry.
        var field = ViewModel.EftsFile[Field] ?? typeRecord.AddField(_fieldValidation.RecordNumber!.Value);

        // This keeps exactly one trailing blank sub-field as the new-entry row: one is added only
        // when the field is empty or its last sub-field holds a value, so a repeated data context
        // change does not stack blanks.
        if (field.Count == 0 || !field[field.Count-1].IsNull())
        {            
            if (CanUserAddRows)
            {
                field.AddSubField();
            }
        }

        ItemsSource = field;

        ToolTip = new ToolTip() { Content = _fieldValidation.Description };

        Columns.Clear();
        var i = 0;
        foreach (var column in _fieldValidation.Columns)
        {
            var binding = ViewModel.CreateBinding(_fieldValidation.Field, column.Column);
            // The shared binding's path is replaced by a positional indexer, so validation column
            // order maps to each row's item index; three columns get "[0]", "[1]" and "[2]".
            binding.Path = new PropertyPath($"[{i++}]");

            var dataGridColumn = CreateDataGridColumn(column, binding);
            Columns.Add(dataGridColumn);
        }

        // A disabled or hidden field disables or collapses the whole grid, not just single
        // columns.
        if (_fieldValidation is {Enabled: false })
        {
            IsEnabled = false;
        }

        if (_fieldValidation is { Visibility: false })
        {
            Visibility = Visibility.Collapsed;
        }
    }

    private DataGridColumn CreateDataGridColumn(ColumnValidation columnValidation, Binding binding)
    {
        // The null-conditional chain makes a missing value list compare as not greater than zero,
        // so such columns fall through to the date or text checks.
        if (columnValidation.Values?.AllowableValueCollection?.Count > 0)
        {
            return CreateComboboxColumn(columnValidation, binding);
        }

        if (columnValidation.CharType == "D")
        {
            return CreateDateColumn(columnValidation, binding);
        }

        return CreateTextColumn(columnValidation, binding);
    }

    private DataGridTextColumn CreateTextColumn(ColumnValidation columnValidation, Binding binding)
    {
        var baseTextBoxStyle = (Style)Resources["DataGridTextBox"];
        // A new style based on the shared resource is built so that per-column setters can be
        // added without changing the resource itself.
        var textBoxStyle = new Style(baseTextBoxStyle.TargetType, baseTextBoxStyle);

        // Upper-casing applies when either the column asks for it or the view model forces it for
        // every text column.
        if (columnValidation.UpperCase == true || ViewModel.IsUpperCase)
        {
            textBoxStyle.Setters.Add(new Setter(TextBoxUpperCaseBehavior.IsEnabledProperty, true));
        }

        textBoxStyle.Setters.Add(new Setter(Validation.ErrorTemplateProperty, Resources["ValidationTemplate"]));
 
        return new DataGridTextColumn
        {
            Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            Binding = binding,
            EditingElementStyle = textBoxStyle,
            ElementStyle = (Style) Resources["DataGridElement"],
            Header = columnValidation.Name,
            IsReadOnly = columnValidation.Enabled == false
        };
    }

    private DataGridComboBoxColumn CreateComboboxColumn(ColumnValidation columnValidation, Binding binding)
    {
        return new DataGridComboBoxColumn
        {
            Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            ItemsSource = columnValidation.Values.ItemsSource,
            
            DisplayMemberPath = "Value",
            SelectedValuePath = "Key",
            SelectedValueBinding = binding,
            Header = columnValidation.Name,
            EditingElementStyle = (Style)Resources["DataGridEditingComboBoxStyle"],

            IsReadOnly = columnValidation.Enabled == false
        };
    }

    private DataGridTemplateColumn CreateDateColumn(ColumnValidation columnValidation, Binding binding)
    {
        var datePickerFactory = new FrameworkElementFactory(typeof(DatePicker));
        // The converter goes on the binding passed in, using the column's date format. The picker
        // sits in the cell template itself, so it is shown all the time, and this column kind
        // never gets IsReadOnly from validation.
        binding.Converter = new DateConverter(columnValidation.DateFormat);

        datePickerFactory.SetBinding(DatePicker.SelectedDateProperty, binding);

        return new DataGridTemplateColumn()
        {
            Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            Header = columnValidation.Name,
            CellTemplate = new DataTemplate() { VisualTree = datePickerFactory },
        };
    }

    private void OnLostFocus(object sender, RoutedEventArgs e)
    {
        if (ItemsSource is null || ViewModel is null)
        {
            return;
        }

        // The mnemonic supplies the column used to read each row's value back from the file; the
        // loop over ItemsSource only counts rows.
        var mnemonic = new MnemonicInformation(Field);
        var row = 0;

        foreach (var item in ItemsSource)
        {
            ViewModel.RaiseApplicableProperties(ViewModel.EftsFile[Field, row, mnemonic.Column], mnemonic);
            row++;
        }
    }

    /// <summary>
    /// Starts editing as soon as a cell receives focus and moves focus to the first Control inside
    /// it, so entering a cell goes straight into its editor.
    /// </summary>
    private void DataGrid_CellGotFocus(object sender, RoutedEventArgs e)
    {
        if (e.OriginalSource is not DataGridCell dataGridCell) return;
        if (sender is not DataGrid dataGrid) return;

        dataGrid.BeginEdit(e);
        var element = dataGridCell.FindVisualChildren<Control>().FirstOrDefault();
        element?.Focus();
    }

    private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
    {
        // Items that are not sequences of InformationItem are committed as usual.
        if (e.Row.Item is not IEnumerable<InformationItem> row) { return; }
        if (row.Any(x => !string.IsNullOrEmpty(x.Value))) { return; }

        // Cancelling stops a row whose values are all null or empty from being committed; a row of
        // "", null is refused, while "A", "" is kept.
        e.Cancel = true;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private bool IsValid(DependencyObject obj)
    {
        // The dependency object is valid if it has no errors and all
        // of its children (that are dependency objects) are error-free.
        return !Validation.GetHasError(obj) && obj.FindVisualChildren<DataGridCell>().All(IsValid);
    }
}
