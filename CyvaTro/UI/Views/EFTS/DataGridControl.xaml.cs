using Validation = System.Windows.Controls.Validation;
using CyvaTro.Contracts;
using CyvaTro.Efts;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Standard;
using CyvaTro.Efts.Validation;
using CyvaTro.Efts.Validations;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Printing;
using CyvaTro.UI;
using CyvaTro.UI.Converters;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace CyvaTro.UI.Views.EFTS;

public partial class DataGridControl : INotifyPropertyChanged
{
    public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field", typeof(string), typeof(DataGridControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(string), typeof(DataGridControl), new PropertyMetadata(null));

    public DataGridControl()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    public DemographicBaseViewModel ViewModel
    {
        get
        {
            return DataContext as DemographicBaseViewModel;
        }
    }

    /// <summary>
    /// Builds a single text column bound to the Value of each subfield of the field that owns
    /// Column.
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);

        // Look up the validation for the identified field and column.
        var columnValidation = ViewModel.EftsFile.Validation[Field, Column];

        // Cannot find Field/Column!
        if (columnValidation == null)
        {
            return;
        }

        var demographics = ViewModel.EftsFile.Demographics[0];
        var fieldNumber = columnValidation.ParentValidation.RecordNumber;
        var field = demographics.GetField((int)fieldNumber) ?? demographics.AddField((int)fieldNumber);

        // Add one more subfield which allows user to be able to add a new subfield
        if (field.Count == 0 || !field[field.Count - 1].IsNull())
        {
            // Unlike the multi-column grid, the trailing blank subfield is added whether or not
            // the user may add rows.
            field.AddSubField();
        }

        ItemsSource = field;

        // Set tooltip info
        var tooltip = new ToolTip();
        tooltip.Content = columnValidation.Description;
        ToolTip = tooltip;

        var binding = ViewModel.CreateBinding(Field, Column);
        // The path is replaced with Value so each row binds to its own subfield item. The other
        // settings from CreateBinding are kept.
        binding.Path = new PropertyPath("Value");

        var baseTextBoxStyle = (Style)Resources["DataGridTextBox"];
        var textBoxStyle = new Style(baseTextBoxStyle.TargetType, baseTextBoxStyle);

        // Force upper case where the validation requires it
        if (columnValidation.UpperCase == true)
        {
            textBoxStyle.Setters.Add(new Setter(TextBox.CharacterCasingProperty, CharacterCasing.Upper));
        }

        // Add Validation Template and Input Margin for spacing and error template
        textBoxStyle.Setters.Add(new Setter(Validation.ErrorTemplateProperty, Resources["ValidationTemplate"]));
        textBoxStyle.Setters.Add(new Setter(MarginProperty, Resources["InputMargin"]));

        var dataGridColumn = new DataGridTextColumn()
        {
            Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            Binding = binding,
            EditingElementStyle = textBoxStyle
        };

        Columns.Clear();
        Columns.Add(dataGridColumn);

        //Get IsEnable Bool from EftsControlProperties
        IsEnabled = controlProperties.IsEnabled;

        // The containing style hasn't finished loading at this stage so wait for it to finish.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetVisibilityBinding));
    }

    /// <summary>
    /// Compares the effective value against the default, so a Visibility explicitly set to Visible
    /// is treated as unset and gets bound.
    /// </summary>
    private void SetVisibilityBinding()
    {
        // If it's already been set, don't bother with it again
        if (VisibilityProperty.DefaultMetadata.DefaultValue != GetValue(VisibilityProperty))
        {
            return;
        }
        else
        {
            // Bind visibility to the view model's Visibility indexer for this field and column
            var binding = new Binding
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            SetBinding(VisibilityProperty, binding);
        }
    }

    // Field that relates to Field Name
    public string Field
    {
        get { return (string)GetValue(FieldProperty); }
        set { SetValue(FieldProperty, value); }
    }

    // Field that relates to Column Name
    public string Column
    {
        get { return (string)GetValue(ColumnProperty); }
        set { SetValue(ColumnProperty, value); }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Handles the CellEditEnding event for the data grid.
    /// Adds a new subfield to the EftsFile if the editing element has no error, and cancels a committed edit whose text is empty.
    /// </summary>
    private void This_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        var editingElement = e.EditingElement as TextBox;

        if (!Validation.GetHasError(editingElement))
        {
            // This runs before the commit or cancel check, so a subfield is added for any
            // error-free edit end, cancelled ones included.
            ViewModel.EftsFile[Field].AddSubField();
        }

        if (e.EditAction == DataGridEditAction.Commit)
        {
            if (!string.IsNullOrEmpty(editingElement?.Text))
            {
                return;
            }
        }
        else
        {
            return;
        }

        // An empty value was committed, so cancel the row edit
        e.Cancel = true;
        // Cancelling the cell edit alone would leave the row in edit mode, so the row edit is
        // cancelled as well.
        CancelEdit(DataGridEditingUnit.Row);
    }
}
