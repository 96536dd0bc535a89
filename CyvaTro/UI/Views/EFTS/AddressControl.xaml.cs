/*
 * Edits one address column of the loaded EFTS file as five parts (two lines, city, state and
 * postal code) and keeps them in step with a single string, Value. When the data context becomes a
 * DemographicBaseViewModel with a file, the parts are loaded from the file's validation data. Each
 * part's box is then bound back to this control with its own column validation and rules, and
 * Value is bound to the view model's field and column. Typing or picking a state rebuilds Value
 * from the Address object's FullAddress, while a Value change from elsewhere reloads the parts
 * from the file; ValueChangedFromUI keeps those two paths from feeding each other. Visibility and
 * enablement are bound after loading, and the length properties cap each box's input.
 */
using CyvaTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.UI.Converters;
using CyvaTro.UI.Model;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.Efts.Validation.Tables;
using CyvaTro.Efts.Validation.Rules;

namespace CyvaTro.UI.Views.EFTS
{
    /// <summary>
    /// Interaction logic for AddressControl.xaml
    /// </summary>
    public partial class AddressControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set true around a UI-driven write to Value so that OnValuePropertyChanged skips
        /// reloading the parts; both that callback and the change handlers set it back to false.
        /// </summary>
        public bool ValueChangedFromUI { get; set; }
        /// <summary>
        /// Backing store for the five part properties. It is replaced by the file's address when a
        /// data context with a file arrives, so anything written before then goes to this empty
        /// instance.
        /// </summary>
        protected Address AddressData = new Address();

        public AddressControl()
        {
            InitializeComponent();
            // All binding setup waits for a data context, because every binding and validation
            // lookup below needs the view model's file.
            DataContextChanged += OnDataContextChanged;
            this.Loaded += OnLoaded;
        }

        /// <summary>
        /// Null when the data context is not a DemographicBaseViewModel, so callers test
        /// ViewModel?.EftsFile before using it.
        /// </summary>
        public DemographicBaseViewModel ViewModel => (DataContext as DemographicBaseViewModel);


        private void OnDataContextChanged(Object sender, DependencyPropertyChangedEventArgs args)
        {
            // With no file there is no validation data to read, so the control stays unbound until
            // a later data context change brings one.
            if (null == this.ViewModel?.EftsFile)
                return;

            EftsControlProperties properties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
            ColumnValidation columnValidation = ViewModel.EftsFile.Validation[Field, Column];
            // Runs before the part bindings are set, so the boxes first show the file's current
            // address rather than the empty default.
            AddressData = ViewModel.EftsFile.Validation.GetAddress();

            // Get the editable properties for the control
            Line1Control.SetBinding(TextBox.TextProperty, GetBinding(columnValidation.ParentValidation, nameof(Line1), properties.IsMandatory));
            Line2Control.SetBinding(TextBox.TextProperty, GetBinding(columnValidation.ParentValidation, nameof(Line2), false));
            CityControl.SetBinding(TextBox.TextProperty, GetBinding(columnValidation.ParentValidation, nameof(City), properties.IsMandatory));
            // State is edited in a combo box, so its SelectedValue is bound rather than text.
            StateControl.SetBinding(ComboBox.SelectedValueProperty, GetBinding(columnValidation.ParentValidation, nameof(State), properties.IsMandatory));
            PostalCodeControl.SetBinding(TextBox.TextProperty, GetBinding(columnValidation.ParentValidation, nameof(PostalCode), properties.IsMandatory));

            Binding columnBinding = ViewModel.CreateBinding(Field, Column);
            // If the bound column value differs from the current Value, this fires
            // OnValuePropertyChanged, which reloads the parts from the file again.
            this.SetBinding(ValueProperty, columnBinding);

            // Set visible and enable triggers
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetBindings));


            // This local value holds only until the queued SetBindings replaces it with the
            // Enabled binding.
            IsEnabled = properties.IsEnabled;
        }

        /// <summary>
        /// Queued at Loaded priority, so it runs after the rest of OnDataContextChanged. The
        /// bindings it sets index the data context with Field and Column.
        /// </summary>
        private void SetBindings()
        {
            // ReadLocalValue returns UnsetValue only when nothing was set locally, so a Visibility
            // given explicitly to the control is kept instead of being bound.
            if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
            {
                // With Field "F1" and Column "C2", for example, this path reads
                // Visibility["F1","C2"] from the data context.
                var visibleBinding = new Binding
                {
                    Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                SetBinding(VisibilityProperty, visibleBinding);
            }

            // Always bound, unlike Visibility, so it overrides the IsEnabled value that
            // OnDataContextChanged set.
            var enableBinding = new Binding
            {
                Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            SetBinding(IsEnabledProperty, enableBinding);
        }

        /// <summary>
        /// Builds a binding from a box to the named part property on this control. It also
        /// registers a ColumnValidation for that part under the parent field validation and
        /// attaches the rules for that part, with Mandatory, when requested, added last.
        /// </summary>
        private Binding GetBinding(FieldValidation parentValidation, string propertyPath, bool isMandatory)
        {
            // The PropertyChanged trigger writes to the part on every change rather than on lost
            // focus, so the validation rules run on each edit.
            var binding = new Binding { Path = new PropertyPath(propertyPath), Source = this, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };

            // The part name serves both as the column's name and as its Name.
            var columnValidation = new ColumnValidation(parentValidation, propertyPath) { Name = propertyPath, Mandatory = isMandatory };
            // Added only when the parent has no column with the same Column, so repeated data
            // context changes do not pile up duplicates; the rules below always use the newly
            // built instance.
            if (!parentValidation.Columns.Exists(x => x.Column == columnValidation.Column))
                parentValidation.Columns.Add(columnValidation);

            switch (propertyPath)
            {
                case nameof(Line1):
                case nameof(Line2):
                    // SpecialChars is set on the column validation object that the rules built
                    // below receive.
                    columnValidation.SpecialChars = "()-. #";
                    // IsPoBoxAllowed is read only here, so changing it later takes effect only
                    // when a new data context rebuilds the bindings.
                    if (!IsPoBoxAllowed)
                        binding.ValidationRules.Add(new EftsValidationRule(new NoPoBox(columnValidation)));
                    binding.ValidationRules.Add(new EftsValidationRule(new AlphaNumericSpecial(columnValidation)));
                    break;
                case nameof(City):
                    columnValidation.SpecialChars = "-. ";
                    binding.ValidationRules.Add(new EftsValidationRule(new AlphaSpecial(columnValidation)));
                    break;
                case nameof(State):
                    binding.ValidationRules.Add(new EftsValidationRule(new Alpha(columnValidation)));
                    break;
                case nameof(PostalCode):
                    columnValidation.SpecialChars = "-. ";
                    binding.ValidationRules.Add(new EftsValidationRule(new AlphaNumericSpecial(columnValidation)));
                    // Fully qualified because the bare name would resolve to this control's
                    // PostalCode property.
                    binding.ValidationRules.Add(new EftsValidationRule(new CyvaTro.Efts.Validation.Rules.PostalCode(columnValidation)));
                    break;
            }

            // Mandatory comes after the format rules and is the only rule that is given the whole
            // file.
            if (isMandatory)
                binding.ValidationRules.Add(new EftsValidationRule(new Mandatory(columnValidation, ViewModel.EftsFile)));

            return binding;
        }

        /// <summary>
        /// If the num columns in the parent grid has changed, we'll need to resize everything
        /// so the grid's widest columns are all the same, and the parent column's wider child
        /// columns are the same
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Make all the grid widths the same so the labels are aligned
            if (Parent is Grid parentGrid)
            {
                // Only runs when the direct parent is a Grid; under any other parent the widths
                // are left alone. It is called for index 0 and for index 2.
                NameControl.SetWidestGridWidth(parentGrid, this.Grid, 0);
                NameControl.SetWidestGridWidth(parentGrid, this.Grid, 2);
            }
        }

        #region Dependency Properties

        #region Field

        /// <summary>
        /// Column Field Dependency Property
        /// </summary>
        public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field", typeof(string), typeof(AddressControl),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// These properties are read when the data context changes; setting them afterwards does
        /// not rebuild the validations or bindings. Field defaults to an empty string, while Column
        /// defaults to null.
        /// </summary>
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
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(string), typeof(AddressControl),
                new PropertyMetadata(null));

        public string Column
        {
            get => (string)GetValue(ColumnProperty);
            set => SetValue(ColumnProperty, value);
        }

        #endregion

        #region StateCountries

        /// <summary>
        /// State Countries Dependency Property
        /// </summary>
        public static readonly DependencyProperty StateCountriesProperty = DependencyProperty.Register("StateCountries", typeof(StateCountry), typeof(AddressControl),
                new PropertyMetadata(StateCountry.State, OnStateCountriesChanged));

        /// <summary>
        /// Chooses which lookup table StateItemsSource returns; the default, State, gives
        /// StateTable.
        /// </summary>
        public StateCountry StateCountries
        {
            get => (StateCountry)GetValue(StateCountriesProperty);
            set => SetValue(StateCountriesProperty, value);
        }

        /// <summary>
        /// Raises PropertyChanged for StateItemsSource so that a binding to it re-reads the list
        /// for the new choice.
        /// </summary>
        private static void OnStateCountriesChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as AddressControl)?.OnPropertyChanged(nameof(StateItemsSource));
        }

        #endregion

        #region Value

        /// <summary>
        /// Value Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(AddressControl),
                new PropertyMetadata(null, OnValuePropertyChanged));

        /// <summary>
        /// The full address text, bound to the view model's column. SetValue fires
        /// OnValuePropertyChanged whether the change comes through this setter or through the
        /// binding, which bypasses the setter.
        /// </summary>
        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set
            {
                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reloads the parts from the file's validation data rather than splitting the new string,
        /// so the file stays the source of the parts.
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is AddressControl control)
            {
                if (null == control.ViewModel?.EftsFile)
                    return;

                // Only update our values when the value isn't being changed by the UI
                if (!control.ValueChangedFromUI)
                {
                    // Each assignment below raises PropertyChanged only when that part differs, so
                    // only the changed boxes refresh.
                    var data = control.ViewModel.EftsFile.Validation.GetAddress();
                    control.Line1 = data.Line1;
                    control.Line2 = data.Line2;
                    control.City = data.City;
                    control.State = data.State;
                    control.PostalCode = data.PostalCode;
                }

                // Reset our marker
                control.ValueChangedFromUI = false;
            }
        }

        #endregion

        #region IsPoBostAllowed

        /// <summary>
        /// IsPoBoxAllowed Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsPoBoxAllowedProperty = DependencyProperty.Register("IsPoBoxAllowed", typeof(bool), typeof(AddressControl),
                new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true, so the NoPoBox rule is added only when this is set to false.
        /// </summary>
        public bool IsPoBoxAllowed
        {
            get => (bool)GetValue(IsPoBoxAllowedProperty);
            set => SetValue(IsPoBoxAllowedProperty, value);
        }

        #endregion

        #endregion

        #region Address Parts

        /// <summary>
        /// Each part property reads and writes AddressData directly. An equal value returns early,
        /// so a write with no change raises no PropertyChanged and the bindings do not loop.
        /// </summary>
        public string Line1
        {
            get => AddressData.Line1;
            set
            {
                if (AddressData.Line1 == value)
                    return;

                AddressData.Line1 = value;
                OnPropertyChanged();
            }
        }

        public string Line2
        {
            get => AddressData.Line2;
            set
            {
                if (AddressData.Line2 == value)
                    return;

                AddressData.Line2 = value;
                OnPropertyChanged();
            }
        }

        public string City
        {
            get => AddressData.City;
            set
            {
                if (AddressData.City == value)
                    return;

                AddressData.City = value;
                OnPropertyChanged();
            }
        }

        public string State
        {
            get => AddressData.State;
            set
            {
                if (AddressData.State == value)
                    return;

                AddressData.State = value;
                OnPropertyChanged();
            }
        }

        public string PostalCode
        {
            get => AddressData.PostalCode;
            set
            {
                if (AddressData.PostalCode == value)
                    return;

                AddressData.PostalCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Handles a text change in an address part. For example, a City edit updates
        /// AddressData.City; this then sets the flag and assigns FullAddress to Value, whose
        /// callback sees the flag, skips the reload and clears it. The flag is cleared again here
        /// because an unchanged string fires no callback.
        /// </summary>
        private void AddressChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ValueChangedFromUI = true;
            this.Value = AddressData.FullAddress;
            ValueChangedFromUI = false;
        }

        /// <summary>
        /// Same steps as AddressChanged, for a new state selection.
        /// </summary>
        private void StateControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ValueChangedFromUI = true;
            this.Value = AddressData.FullAddress;
            ValueChangedFromUI = false;
        }

        #endregion

        #region ItemsSources

        /// <summary>
        /// Picks the lookup table for the state combo box from StateCountries; any value not listed
        /// falls through to StateCountryTable.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyDictionary<string, string> StateItemsSource
        {
            get
            {
                switch (this.StateCountries)
                {
                    case StateCountry.CountryOfCitizenship:
                        return CitizenshipTable.List;
                    case StateCountry.State:
                        return StateTable.List;
                    case StateCountry.StateProvinces:
                        return StateProvinceTable.List;
                    case StateCountry.StateCountriesIndian:
                        return PlaceOfBirthTable.List;
                    default:
                        return StateCountryTable.List;
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so the part setters and Value raise
        /// their own names without passing them.
        /// </summary>
        internal virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Length Control

        #region Line1Length

        /// <summary>
        /// Line1Length Dependency Property
        /// </summary>
        public static readonly DependencyProperty Line1LengthProperty = DependencyProperty.Register("Line1Length", typeof(int), typeof(AddressControl),
                new PropertyMetadata(50, Line1LengthCallback));

        /// <summary>
        /// Gets or sets the len.
        /// </summary>
        /// <value>The len.</value>
        public int Line1Length
        {
            get => (int)GetValue(Line1LengthProperty);
            set => SetValue(Line1LengthProperty, value);
        }

        /// <summary>
        /// Copies the new length to the box's MaxLength. WPF calls this only when the value
        /// changes, so the default of 50 is never pushed to the box by itself.
        /// </summary>
        private static void Line1LengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is AddressControl addressControl)
            {
                addressControl.Line1Control.MaxLength = (int)e.NewValue;
            }
        }
        #endregion

        #region Line2Length

        /// <summary>
        /// Line2Length Dependency Property
        /// </summary>
        public static readonly DependencyProperty Line2LengthProperty = DependencyProperty.Register("Line2Length", typeof(int), typeof(AddressControl),
                new PropertyMetadata(50, Line2LengthCallback));

        /// <summary>
        /// Gets or sets the len.
        /// </summary>
        /// <value>The len.</value>
        public int Line2Length
        {
            get => (int)GetValue(Line2LengthProperty);
            set => SetValue(Line2LengthProperty, value);
        }

        private static void Line2LengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is AddressControl addressControl)
            {
                addressControl.Line2Control.MaxLength = (int)e.NewValue;
                var vis = e.NewValue is int v && v == 0 ? Visibility.Collapsed : Visibility.Visible;
                addressControl.Line2Control.Visibility = vis;
                addressControl.Line2Label.Visibility = vis;
            }
        }
        #endregion

        #region CityLength

        /// <summary>
        /// CityLength Dependency Property
        /// </summary>
        public static readonly DependencyProperty CityLengthProperty = DependencyProperty.Register("CityLength", typeof(int), typeof(AddressControl),
                new PropertyMetadata(50, CityLengthCallback));

        /// <summary>
        /// Gets or sets the len.
        /// </summary>
        /// <value>The len.</value>
        public int CityLength
        {
            get => (int)GetValue(CityLengthProperty);
            set => SetValue(CityLengthProperty, value);
        }

        /// <summary>
        /// Copies the new length to the city box's MaxLength whenever CityLength changes.
        /// </summary>
        private static void CityLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is AddressControl addressControl)
            {
                addressControl.CityControl.MaxLength = (int)e.NewValue;
            }
        }
        #endregion

        #region PostalCodeLength

        /// <summary>
        /// PostalCodeLength Dependency Property
        /// </summary>
        public static readonly DependencyProperty PostalCodeLengthProperty = DependencyProperty.Register("PostalCodeLength", typeof(int), typeof(AddressControl),
                new PropertyMetadata(50, PostalCodeLengthCallback));

        /// <summary>
        /// Gets or sets the len.
        /// </summary>
        /// <value>The len.</value>
        public int PostalCodeLength
        {
            get => (int)GetValue(PostalCodeLengthProperty);
            set => SetValue(PostalCodeLengthProperty, value);
        }

        /// <summary>
        /// Copies the new length to the postal code box's MaxLength whenever PostalCodeLength
        /// changes.
        /// </summary>
        private static void PostalCodeLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is AddressControl addressControl)
            {
                addressControl.PostalCodeControl.MaxLength = (int)e.NewValue;
            }
        }
        #endregion

        #endregion
    }
}
