/*
 * An address editor that splits one string value into company, street line, city, state and postal
 * code pieces held in an Employer model, and joins edited pieces back into that string. When the
 * data context becomes a DemographicBaseViewModel with a file, each inner input is bound to the
 * matching piece property on this control with validation rules, Value is bound through the view
 * model, and the visibility and enabled bindings are queued for Loaded priority. A new Value is
 * handed to Employer.FullAddress and change notifications for every piece make the inputs re-read
 * it. Editing a piece writes Employer.FullAddress back into Value. Key-down handlers filter
 * keystrokes, and the length properties set the inputs' MaxLength.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.Rules;
using CyvaTro.Efts.Validation.Tables;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS
{
  /// <summary>
  ///   Interaction logic for EmployerControl.xaml
  /// </summary>
  public partial class EmployerControl : INotifyPropertyChanged
  {
    /// <summary>
    /// Field and Column are read when the data context changes, so the values they hold at that
    /// moment pick the validation entry and the view model binding.
    /// </summary>
    public static readonly DependencyProperty FieldProperty =
      DependencyProperty.Register("Field", typeof(string), typeof(EmployerControl),
        new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty =
      DependencyProperty.Register("Column", typeof(string), typeof(EmployerControl),
        new PropertyMetadata(string.Empty));

    /// <summary>
    /// Its change callback normalises the new value and pushes it into Employer through the Value
    /// setter.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(string),
      typeof(EmployerControl), new PropertyMetadata(null, OnValuePropertyChanged));

    /// <summary>
    /// The callback runs only when the value changes, so the default of 50 is never copied into the
    /// inner box's MaxLength on its own.
    /// </summary>
    public static readonly DependencyProperty CompanyLengthProperty =
      DependencyProperty.Register(nameof(CompanyLength), typeof(int), typeof(EmployerControl),
        new PropertyMetadata(50, CompanyLengthCallback));

    public static readonly DependencyProperty Line1LengthProperty =
      DependencyProperty.Register(nameof(Line1Length), typeof(int), typeof(EmployerControl),
        new PropertyMetadata(50, Line1LengthCallback));

    public static readonly DependencyProperty CityLengthProperty = DependencyProperty.Register(nameof(CityLength),
      typeof(int), typeof(EmployerControl), new PropertyMetadata(50, CityLengthCallback));

    public static readonly DependencyProperty PostalCodeLengthProperty =
      DependencyProperty.Register(nameof(PostalCodeLength), typeof(int), typeof(EmployerControl),
        new PropertyMetadata(50, PostalCodeLengthCallback));

    /// <summary>
    /// Holds the split address; the piece properties read and write it, and Value is rebuilt from
    /// its FullAddress.
    /// </summary>
    protected Employer Employer = new();

    public EmployerControl()
    {
      InitializeComponent();
      if (DesignerProperties.GetIsInDesignMode(this))
      {
        Line1Label.Foreground = new SolidColorBrush(Colors.Black);
        CityLabel.Foreground = new SolidColorBrush(Colors.Black);
        StateLabel.Foreground = new SolidColorBrush(Colors.Black);
        PostalCodeLabel.Foreground = new SolidColorBrush(Colors.Black);
      }

      DataContextChanged += OnDataContextChanged;
      Loaded += OnLoaded;
    }

    /// <summary>
    /// Null whenever the data context is not a DemographicBaseViewModel, which makes every handler
    /// below bail out.
    /// </summary>
    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // With no view model or no file, no bindings or rules are created and the control keeps its
      // defaults.
      if (ViewModel?.EftsFile == null) return;

      var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
      // Its ParentValidation is shared by every piece, so all five per-piece column entries are
      // registered on the same parent.
      var columnValidation = ViewModel.EftsFile.Validation[Field, Column];

      // Each input binds to a property on this control, not on the view model, and every piece
      // takes the mandatory flag of the whole field.
      CompanyControl.SetBinding(TextBox.TextProperty, GetBinding(
        columnValidation.ParentValidation, "Company", controlProperties.IsMandatory));
      Line1Control.SetBinding(TextBox.TextProperty, GetBinding(
        columnValidation.ParentValidation, "Line1", controlProperties.IsMandatory));
      CityControl.SetBinding(TextBox.TextProperty, GetBinding(
        columnValidation.ParentValidation, "City", controlProperties.IsMandatory));
      StateControl.SetBinding(Selector.SelectedValueProperty, GetBinding(
        columnValidation.ParentValidation, "State", controlProperties.IsMandatory));
      PostalCodeControl.SetBinding(TextBox.TextProperty, GetBinding(
        columnValidation.ParentValidation, "PostalCode", controlProperties.IsMandatory));

      // Bound after the piece bindings exist, so the Value callback's change notifications reach
      // inputs that are already bound.
      var binding = ViewModel.CreateBinding(Field, Column);
      SetBinding(ValueProperty, binding);
      // Deferred to Loaded priority so SetBindings runs after this handler and any pending layout
      // work.
      Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);
      // Set directly now and replaced later when SetBindings binds IsEnabled to the view model.
      IsEnabled = controlProperties.IsEnabled;
    }

    private void SetBindings()
    {
      // ReadLocalValue returns UnsetValue only when Visibility has neither a local value nor a
      // binding, so a Visibility set in markup is left alone.
      if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
      {
        // No Source is given, so the indexer path with Field and Column as its two arguments
        // resolves against the DataContext.
        var visibilityBinding = new Binding
        {
          Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
          UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        SetBinding(VisibilityProperty, visibilityBinding);
      }

      var isEnabledBinding = new Binding
      {
        Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
      };
      SetBinding(IsEnabledProperty, isEnabledBinding);
    }

    /// <summary>
    /// Builds a binding from an input to the named property on this control, registers a per-piece
    /// column validation on the parent, and attaches the rules for that piece.
    /// </summary>
    private Binding GetBinding(FieldValidation parentValidation, string propertyPath, bool isMandatory)
    {
      var binding = new Binding
      {
        Path = new PropertyPath(propertyPath),
        Source = this,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
      };

      // A fresh entry is built on every call; the Exists check below stores at most one per
      // Column, yet the rules always use this new instance.
      var columnValidation = new ColumnValidation(parentValidation, propertyPath)
      {
        Name = propertyPath,
        Mandatory = isMandatory
      };

      // I put this here so that specific validation rules will show up for control creation...
      if (!parentValidation.Columns.Exists(x => x.Column == columnValidation.Column))
        parentValidation.Columns.Add(columnValidation);

      // Only these paths get format rules; any other path gets at most the Mandatory rule.
      switch (propertyPath)
      {
        case "Company":
        case "Line1":
        case "Line2":
          binding.ValidationRules.Add(new EftsValidationRule(new AlphaNumericSpecial(columnValidation)));
          break;
        case "City":
          // SpecialChars is set before the rule is constructed from columnValidation.
          columnValidation.SpecialChars = "-. ";
          binding.ValidationRules.Add(new EftsValidationRule(new AlphaSpecial(columnValidation)));
          break;
        case "State":
          binding.ValidationRules.Add(new EftsValidationRule(new Alpha(columnValidation)));
          break;
        case "PostalCode":
          // Postal codes get two rules, added in this order, so the character rule is listed
          // before the postal-code rule.
          columnValidation.SpecialChars = "-";
          binding.ValidationRules.Add(new EftsValidationRule(new AlphaNumericSpecial(columnValidation)));
          binding.ValidationRules.Add(new EftsValidationRule(new PostalCode(columnValidation)));
          break;
      }

      // Added last; ViewModel.EftsFile is non-null here because OnDataContextChanged returns early
      // otherwise.
      if (isMandatory) binding.ValidationRules.Add(new EftsValidationRule(
        new Mandatory(columnValidation, ViewModel.EftsFile)));

      return binding;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // Only when the direct parent is a Grid, columns 0 and 2 of this control's Grid are passed
      // along with that parent for width matching.
      if (Parent is Grid parent)
      {
        NameControl.SetWidestGridWidth(parent, Grid, 0);
        NameControl.SetWidestGridWidth(parent, Grid, 2);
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

    /// <summary>
    /// Bindings write through SetValue and reach this setter only through OnValuePropertyChanged.
    /// </summary>
    public string Value
    {
      get => (string)GetValue(ValueProperty);
      set
      {
        // Employer is updated first, so the piece getters already return the new parts when the
        // notifications below fire.
        Employer.FullAddress = value;
        SetValue(ValueProperty, value);
        OnPropertyChanged();
      }
    }

    private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // Non-string and empty values become null. For example, a bound "" turns into null, the
      // setter stores null, the callback runs once more with null, and the repeated SetValue(null)
      // changes nothing, which ends the chain.
      if (e.NewValue is not string value) value = null;
      if (string.IsNullOrEmpty(value)) value = null;

      if (source is EmployerControl employerControl)
      {
        employerControl.Value = value;
        // Each piece is announced so its input re-reads the part now in Employer.
        employerControl.OnPropertyChanged(nameof(Company));
        employerControl.OnPropertyChanged(nameof(Line1));
        employerControl.OnPropertyChanged(nameof(City));
        employerControl.OnPropertyChanged(nameof(State));
        employerControl.OnPropertyChanged(nameof(PostalCode));
      }
    }

    #region public properties

    public string Company
    {
      get => Employer.Company;
      set
      {
        // The equality guard ends the loop in which a piece sets Value, the Value callback
        // announces the piece, and the input writes the same text back.
        if (Employer.Company == value) return;

        Employer.Company = value;
        OnPropertyChanged();
        // Value always takes Employer's own join of the parts, never the raw text typed.
        Value = Employer.FullAddress;
      }
    }

    public string Line1
    {
      get => Employer.Line1;
      set
      {
        if (Employer.Line1 == value) return;

        Employer.Line1 = value;
        OnPropertyChanged();
        Value = Employer.FullAddress;
      }
    }

    public string City
    {
      get => Employer.City;
      set
      {
        if (Employer.City == value) return;

        Employer.City = value;
        OnPropertyChanged();
        Value = Employer.FullAddress;
      }
    }

    public string State
    {
      get => Employer.State;
      set
      {
        if (Employer.State == value) return;

        Employer.State = value;
        OnPropertyChanged();
        Value = Employer.FullAddress;
      }
    }

    public string PostalCode
    {
      get => Employer.PostalCode;
      set
      {
        if (Employer.PostalCode == value) return;

        Employer.PostalCode = value;
        OnPropertyChanged();
        Value = Employer.FullAddress;
      }
    }

    public ReadOnlyDictionary<string, string> StateItemsSource => StateTable.List;

    #endregion public properties

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name when none is passed.
    /// </summary>
    internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #region keydown methods

    /// <summary>
    /// The handlers chain: this one also allows period, the next adds digits, and the last adds
    /// letters, editing and navigation keys and minus.
    /// </summary>
    private void OnTextKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.OemPeriod) return;

      OnAlphaNumericKeyDown(sender, e);
    }

    private void OnAlphaNumericKeyDown(object sender, KeyEventArgs e)
    {
      // These compare keys, not characters, so Shift with D1 is still allowed here.
      if (e.Key >= Key.D0 && e.Key <= Key.D9) return;
      if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) return;

      OnAlphaKeyDown(sender, e);
    }

    private void OnAlphaKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key >= Key.A && e.Key <= Key.Z) return;

      // Editing, navigation, space and modifier keys are let through so the cursor can move and
      // text can be deleted.
      switch (e.Key)
      {
        case Key.Delete:
        case Key.Back:
        case Key.Tab:
        case Key.LeftShift:
        case Key.RightShift:
        case Key.Left:
        case Key.Right:
        case Key.Up:
        case Key.Down:
        case Key.Space:
        case Key.Home:
        case Key.End:
        case Key.NumLock:
          return;
      }

      if (e.Key == Key.OemMinus) return;

      // Any other key, for example Key.OemComma, is marked handled and does not reach the text
      // box.
      e.Handled = true;
    }

    #endregion keydown methods

    #region Length Dependency Properties

    public int CompanyLength
    {
      get => (int)GetValue(CompanyLengthProperty);
      set => SetValue(CompanyLengthProperty, value);
    }

    private static void CompanyLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // Copies the new length straight into the inner input's MaxLength.
      if (source is EmployerControl x) x.CompanyControl.MaxLength = (int)e.NewValue;
    }

    public int Line1Length
    {
      get => (int)GetValue(Line1LengthProperty);
      set => SetValue(Line1LengthProperty, value);
    }

    private static void Line1LengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      if (source is EmployerControl x) x.Line1Control.MaxLength = (int)e.NewValue;
    }

    public int CityLength
    {
      get => (int)GetValue(CityLengthProperty);
      set => SetValue(CityLengthProperty, value);
    }

    private static void CityLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      if (source is EmployerControl x) x.CityControl.MaxLength = (int)e.NewValue;
    }

    public int PostalCodeLength
    {
      get => (int)GetValue(PostalCodeLengthProperty);
      set => SetValue(PostalCodeLengthProperty, value);
    }

    private static void PostalCodeLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      if (source is EmployerControl x) x.PostalCodeControl.MaxLength = (int)e.NewValue;
    }

    #endregion
  }
}
