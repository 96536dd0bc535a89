/*
 * A height picker whose feet and inches selectors edit one string value made of one feet digit
 * followed by two inch digits. When the data context becomes a DemographicBaseViewModel with a
 * file, each selector's SelectedValue binds to Feet or Inches on this control, with a Mandatory
 * rule when required, Value is bound through the view model, and the visibility and enabled
 * bindings are queued for Loaded priority. A new Value is split into Feet and Inches. Once both
 * are chosen they are joined back, for example 5 and 9 become "509". FeetList spans 4 to 7 feet
 * unless the column's Height gives limits, and InchesList spans 0 to 11.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS
{
  /// <summary>
  ///   Interaction logic for HeightControl.xaml
  /// </summary>
  public partial class HeightControl : INotifyPropertyChanged
  {
    public static readonly DependencyProperty FieldProperty =
      DependencyProperty.Register(nameof(Field), typeof(string), typeof(HeightControl),
        new PropertyMetadata(string.Empty));

    /// <summary>
    /// Defaults to null, unlike Field, which defaults to an empty string.
    /// </summary>
    public static readonly DependencyProperty ColumnProperty =
      DependencyProperty.Register(nameof(Column), typeof(string), typeof(HeightControl), new PropertyMetadata(null));

    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register(nameof(Value), typeof(string), typeof(HeightControl), new PropertyMetadata(null, OnValuePropertyChanged));

    public HeightControl()
    {
      InitializeComponent();
      DataContextChanged += OnDataContextChanged;
    }

    public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // With no view model or file, the selectors stay unbound.
      if (ViewModel?.EftsFile == null) return;

      var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
      var isMandatory = controlProperties.IsMandatory;

      FeetBox.SetBinding(Selector.SelectedValueProperty, GetBinding(nameof(Feet), isMandatory));
      InchBox.SetBinding(Selector.SelectedValueProperty, GetBinding(nameof(Inches), isMandatory));

      var binding = ViewModel.CreateBinding(Field, Column);
      SetBinding(ValueProperty, binding);
      // Deferred to Loaded priority, as in the employer control, so this runs after the
      // data-context handler returns.
      Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SetBindings);
      IsEnabled = controlProperties.IsEnabled;
    }

    private void SetBindings()
    {
      if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
      {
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
    /// Unlike the employer control, no per-piece column entry is added; the Mandatory rule checks
    /// the field's own column validation.
    /// </summary>
    private Binding GetBinding(string propertyPath, bool isMandatory)
    {
      var binding = new Binding
      {
        Path = new PropertyPath(propertyPath),
        Source = this,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
      };

      // I'd love to have a heightlist ValidationRule, but then I wouldn't be able to bind to the ItemsSource...
      if (isMandatory)
      {
        var validationRule = new Mandatory(ViewModel.EftsFile.Validation[Field, Column], ViewModel.EftsFile);
        binding.ValidationRules.Add(new EftsValidationRule(validationRule));
      }

      return binding;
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

    private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      // Non-string and empty values become null, which clears both selectors.
      if (e.NewValue is not string value) value = null;
      if (string.IsNullOrEmpty(value)) value = null;

      if (source is HeightControl theHeight)
        theHeight.Value = value;
    }

    public string Value
    {
      get => (string)GetValue(ValueProperty);
      set
      {
        SetValue(ValueProperty, value);

        if (value == null)
        {
          Feet = null;
          Inches = null;
        }
        else
        {
          // "509" gives feet from "5" and inches from "09", which parses to 9. A one-character
          // string sets neither, and a part that fails to parse leaves its previous number in
          // place.
          if (value.Length > 1)
            if (int.TryParse(value[..1], out var feet))
              Feet = feet;

          if (value.Length >= 3)
            if (int.TryParse(value[1..3], out var inches))
              Inches = inches;
        }

        OnPropertyChanged();
      }
    }

    private int? _feet;

    public int? Feet
    {
      get => _feet;
      set
      {
        if (_feet == value) return;

        _feet = value;
        OnPropertyChanged();

        // Value is written only when both parts are set; the 00 format pads the inches, so 6 and
        // 11 give "611" and 5 and 9 give "509".
        if (Feet != null && Inches != null)
          Value = $@"{Feet}{Inches:00}";
      }
    }

    private int? _inches;

    public int? Inches
    {
      get => _inches;
      set
      {
        if (_inches == value) return;

        _inches = value;
        OnPropertyChanged();

        if (Feet != null && Inches != null)
          Value = $@"{Feet}{Inches:00}";
      }
    }

    public Dictionary<string, string> FeetList
    {
      get
      {
        var minimumFoot = 4;
        var maximumFoot = 7;
        // Any missing link in the chain leaves the default range of 4 to 7 feet.
        var columnValidation = ViewModel?.EftsFile?.Validation?[Field, Column];
        if (columnValidation?.Height != null)
        {
          minimumFoot = columnValidation.Height.Minimum!.Value;
          maximumFoot = columnValidation.Height.Maximum!.Value;
        }
        
        // A new dictionary is built on every read, with each foot as both key and text; for limits
        // 5 and 6 it holds "5" and "6".
        var items = new Dictionary<string, string>();
        for (var foot = minimumFoot; foot <= maximumFoot; foot++)
          items.Add($"{foot}", $"{foot}");
        return items;
      }
    }

    public Dictionary<string, string> InchesList
    {
      get
      {
        var items = new Dictionary<string, string>();
        // Twelve entries, "0" through "11", with the same string as key and text.
        for (var inc = 0; inc < 12; inc++) items.Add($"{inc}", $"{inc}");

        return items;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
