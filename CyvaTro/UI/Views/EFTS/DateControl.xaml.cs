/*
 * Lets the user edit a nullable date through three drop-downs whose selected values bind to this
 * control's own Month, Day and Year properties. Once all three are set, any one of their setters
 * builds Value, and the Value setter splits an incoming date back into the three parts. The
 * ValueChangedFromUI flag keeps those two directions from feeding back into each other. Every part
 * change rebuilds the month, day and year lists so that only combinations that form a real date
 * are offered. Bindings to the view model's Visibility and Enabled indexers are added later, at
 * Loaded dispatcher priority.
 */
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
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;

namespace CyvaTro.UI.Views.EFTS;

public partial class DateControl : INotifyPropertyChanged
{
    public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field", typeof(string), typeof(DateControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(string), typeof(DateControl), new PropertyMetadata(null));

    public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(DateControl), new PropertyMetadata(0));

    /// <summary>
    /// The default is read once, when the property is registered, so it is the UTC year at that
    /// moment; with YearEnd defaulting to 1900 the year list runs downward from it.
    /// </summary>
    public static readonly DependencyProperty YearBeginProperty = DependencyProperty.Register("YearBegin", typeof(int), typeof(DateControl), new PropertyMetadata(DateTime.UtcNow.Year));

    public static readonly DependencyProperty YearEndProperty = DependencyProperty.Register("YearEnd", typeof(int), typeof(DateControl), new PropertyMetadata(1900));

    /// <summary>
    /// OnValuePropertyChanged fires for every change, including changes pushed in by the binding
    /// that OnDataContextChanged sets.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateControl), new PropertyMetadata(null, OnValuePropertyChanged));

    /// <summary>
    /// Null means that part is not chosen yet; Value is only rebuilt once all three parts are
    /// non-null.
    /// </summary>
    private int? _month;

    private int? _year;

    private int? _day;

    /// <summary>
    /// Set to true by the Month, Day and Year setters just before they assign Value, and cleared in
    /// OnValuePropertyChanged after each change.
    /// </summary>
    public bool ValueChangedFromUI { get; set; }

    public DateControl()
    {
        InitializeComponent();
        Loaded += OnLoaded;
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
    /// Binds the drop-downs before Value, so that a value arriving through the date binding can
    /// already be shown in them.
    /// </summary>
    public void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        if (ViewModel?.EftsFile == null)
        {
            return;
        }

        var controlProperties = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);

        var isMandatory = controlProperties.IsMandatory;
        // The source of these bindings is this control, so a selection writes straight into the
        // Month, Day and Year setters.
        MonthControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Month", isMandatory));
        DayControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Day", isMandatory));
        YearControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Year", isMandatory));

        var dateBinding = ViewModel.CreateBinding(Field, Column, Row);
        var columnValidation = ViewModel.EftsFile.Validation[Field, Column];

        if (columnValidation != null)
        {
            // Without a validation entry for Field and Column the date binding has no converter.
            dateBinding.Converter = new DateConverter(columnValidation.DateFormat);
        }

        SetBinding(ValueProperty, dateBinding);
        // Deferred until loading finishes, so that values set by the containing style are in place
        // before SetBindings checks them.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SetBindings));

        // This can only turn the control off; a control that is already disabled stays disabled
        // until SetBindings replaces IsEnabled with a binding.
        if (IsEnabled)
        {
            IsEnabled = controlProperties.IsEnabled;
        }

        // For a minimum age of 18, YearBegin becomes the current UTC year minus 18, so the year
        // list starts there and counts down to YearEnd.
        if (columnValidation?.Age?.Minimum > 0)
        {
            YearBegin = DateTime.UtcNow.Year - columnValidation.Age.Minimum.Value;

            UpdateDropdowns();
        }
    }

    /// <summary>
    /// Both bindings have no Source, so they resolve against the DataContext, which is the view
    /// model.
    /// </summary>
    private void SetBindings()
    {
        // If it's already been set, don't bother with it again
        if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue)
        {
            var binding = new Binding
            {
                Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            SetBinding(VisibilityProperty, binding);
        }

        // Bind IsEnabled to the view model's Enabled indexer
        var enableBinding = new Binding
        {
            Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        // This is always set, and it replaces any local IsEnabled value assigned in
        // OnDataContextChanged.
        SetBinding(IsEnabledProperty, enableBinding);
    }

    private Binding GetBinding(string propertyPath, bool isMandatory)
    {
        var binding = new Binding
        {
            Path = new PropertyPath(propertyPath),
            Source = this,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        // Only mandatory columns get the rule that reports an empty selection as an error.
        if (isMandatory)
        {
            // Add additional validation rule to check for empty values

            var mandatoryValidation = new Mandatory(ViewModel.EftsFile.Validation[Field, Column], ViewModel.EftsFile);

            binding.ValidationRules.Add(new EftsValidationRule(mandatoryValidation));
        }

        return binding;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // Change column arrangement for day-first date formats (puts Day before Month)
        var datePattern = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

        // Only these two exact patterns swap the columns; the day column gets 3 star and the month
        // column 5 star, so the narrower day list comes first.
        if (datePattern == "d/M/yyyy" || datePattern == "dd/MM/yyyy")
        {
            Grid.SetColumn(DayControl, 0);
            Grid.SetColumn(MonthControl, 1);
            DateGrid.ColumnDefinitions[0].Width = new GridLength(3, GridUnitType.Star);
            DateGrid.ColumnDefinitions[1].Width = new GridLength(5, GridUnitType.Star);
        }

        // Fills the lists for the first time, after the column layout is settled.
        UpdateDropdowns();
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

    // Field that relates to Row Number
    public int Row
    {
        get { return (int)GetValue(RowProperty); }
        set { SetValue(RowProperty, value); }
    }

    // First year in the year list
    public int YearBegin
    {
        get { return (int)GetValue(YearBeginProperty); }
        set { SetValue(YearBeginProperty, value); }
    }

    // Last year in the year list
    public int YearEnd
    {
        get { return (int)GetValue(YearEndProperty); }
        set { SetValue(YearEndProperty, value); }
    }

    public DateTime? Value
    {
        get
        {
            return (DateTime?)GetValue(ValueProperty);
        }

        set
        {
            // A null value leaves the three parts as they were, so the drop-downs keep their
            // previous selections.
            if (value != null)
            {
                Month = value.Value.Month;
                Day = value.Value.Day;
                Year = value.Value.Year;
            }

            // When a binding changes Value, this setter is bypassed, so OnValuePropertyChanged
            // calls it to split the date; when the setter runs itself, the same value comes back
            // and triggers no further change.
            SetValue(ValueProperty, value);
            OnPropertyChanged(nameof(Value));
        }
    }

    private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        // ValueChangedFromUI is used to break the circular calls to set the combo box dropdowns and the Value property
        var newValue = e.NewValue as DateTime?;

        if (source is not DateControl datePicker)
        {
            return;
        }

        // A change from the binding arrives with the flag false and is routed through the setter
        // to update the parts; a change built from the drop-downs has the flag true and is not
        // sent back.
        if (!datePicker.ValueChangedFromUI)
        {
            datePicker.Value = newValue;
        }

        datePicker.ValueChangedFromUI = false;
    }

    public int? Month
    {
        get
        {
            return _month;
        }

        set
        {
            // This equality check stops recursion when the Value setter writes back a part that
            // has not changed.
            if (_month == value)
            {
                return;
            }

            try
            {
                _month = value;
                OnPropertyChanged(nameof(Month));
                // A partly chosen date leaves Value untouched.
                if (Month == null || Year == null || Day == null)
                {
                    return;
                }

                ValueChangedFromUI = true;
                // With Day 31, choosing month 4 gives 30 days, and 30 is less than 31, so Value
                // becomes null until a valid day is chosen.
                if (DateTime.DaysInMonth((int)Year, (int)Month) >= Day)
                {
                    Value = new DateTime((int)Year, (int)Month, (int)Day);
                }
                else
                {
                    // day doesn't fit into the month, set invalid
                    Value = null;
                }
            }
            finally
            {
                // Runs even on the early return, so the lists always reflect the latest parts.
                UpdateDropdowns();
            }
        }
    }

    public int? Year
    {
        get
        {
            return _year;
        }

        set
        {
            if (_year == value)
            {
                return;
            }

            try
            {
                _year = value;
                OnPropertyChanged(nameof(Year));
                if (Month == null || Year == null || Day == null)
                {
                    return;
                }

                ValueChangedFromUI = true;
                // Same check as in Month; with Month 2 and Day 29, choosing a non-leap year gives
                // 28 days, so Value becomes null.
                if (DateTime.DaysInMonth((int)Year, (int)Month) >= Day)
                {
                    Value = new DateTime((int)Year, (int)Month, (int)Day);
                }
                else
                {
                    // day doesn't fit into the month, set invalid
                    Value = null;
                }
            }
            finally
            {
                UpdateDropdowns();
            }
        }
    }

    public int? Day
    {
        get
        {
            return _day;
        }

        set
        {
            if (_day == value)
            {
                return;
            }

            try
            {
                _day = value;
                OnPropertyChanged(nameof(Day));
                if (Month == null || Year == null || Day == null)
                {
                    return;
                }

                ValueChangedFromUI = true;
                // Same check as in Month and Year; a day beyond the month's length clears Value.
                if (DateTime.DaysInMonth((int)Year, (int)Month) >= Day)
                {
                    Value = new DateTime((int)Year, (int)Month, (int)Day);
                }
                else
                {
                    // day doesn't fit into the month, set invalid
                    Value = null;
                }
            }
            finally
            {
                UpdateDropdowns();
            }
        }
    }

    /// <summary>
    /// If no year is chosen, 2000 is used; it is a leap year, so February keeps 29 days. Day 30
    /// removes February, and day 31 also removes months 4, 6, 9 and 11.
    /// </summary>
    private static List<int> GetMonths(int? day, int? year)
    {
        var months = Enumerable.Range(1, 12).ToList();

        if (day != null)
        {
            months.RemoveAll(m => DateTime.DaysInMonth(year ?? 2000, m) < day.Value);
        }

        return months;
    }

    /// <summary>
    /// Days beyond the month's length are dropped; with month 2 and no year chosen, 1 to 29 remain.
    /// </summary>
    private static List<int> GetDays(int? month, int? year)
    {
        var days = Enumerable.Range(1, 31).ToList();

        if (month != null)
        {
            days.RemoveAll(d => d > DateTime.DaysInMonth(year ?? 2000, month.Value));
        }

        return days;
    }

    /// <summary>
    /// Both ranges are inclusive. For YearBegin 2010 and YearEnd 1900, the else branch builds
    /// Range(1900, 111) and reverses it, giving 2010 down to 1900; equal bounds give a single year.
    /// </summary>
    private List<int> GetYears(int? month, int? day)
    {
        List<int> years;

        if (YearBegin < YearEnd)
        {
            years = Enumerable.Range(YearBegin, YearEnd - YearBegin + 1).ToList();
        }
        else
        {
            years = Enumerable.Range(YearEnd, YearBegin - YearEnd + 1).Reverse().ToList();
        }

        // A day above 28 in February can exist only in leap years, so every other year is removed.
        if (month != null && day != null && month.Value == 2 && day.Value > 28)
        {
            years.RemoveAll(y => !DateTime.IsLeapYear(y));
        }

        return years;
    }

    /// <summary>
    /// New dictionaries are created on each call, and change notifications are raised so the
    /// drop-down item bindings pick up the new instances; month names follow the current UI
    /// culture.
    /// </summary>
    private void UpdateDropdowns()
    {
        var months = GetMonths(Day, Year);
        var days = GetDays(Month, Year);
        var years = GetYears(Month, Day);

        MonthList = new ObservableDictionary<int, string>();
        foreach (var m in months)
        {
            MonthList.Add(m, CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(m));
        }

        DayList = new ObservableDictionary<int, string>();
        foreach (var d in days)
        {
            DayList.Add(d, d.ToString());
        }

        YearList = new ObservableDictionary<int, string>();
        foreach (var y in years)
        {
            YearList.Add(y, y.ToString());
        }

        OnPropertyChanged(nameof(MonthList));
        OnPropertyChanged(nameof(DayList));
        OnPropertyChanged(nameof(YearList));
    }

    public ObservableDictionary<int, string> DayList { get; private set; }

    public ObservableDictionary<int, string> MonthList { get; private set; }

    public ObservableDictionary<int, string> YearList { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
