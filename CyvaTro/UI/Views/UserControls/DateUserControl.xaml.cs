/*
 * Lets the user enter a date as separate month, day and year parts that stay in step with the
 * nullable Value. Setting any part rebuilds Value once all three are present, or clears Value when
 * the day does not fit the month. Setting Value copies a non-null date back into the parts. The
 * list properties supply the choices, and OnLoaded puts the day before the month for day-first
 * cultures.
 */
using CyvaTro.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.UI.Views.UserControls;

public partial class DateUserControl : UserControl, INotifyPropertyChanged
{
    #region Public Properties

    public static readonly DependencyProperty FutureProperty = DependencyProperty.Register(nameof(Future), typeof(bool), typeof(DateUserControl), new PropertyMetadata(false));

    public bool Future
    {
        get => (bool)GetValue(FutureProperty);
        set => SetValue(FutureProperty, value);
    }

    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register(nameof(IsMandatory), typeof(bool), typeof(DateUserControl), new PropertyMetadata(false));

    public bool IsMandatory
    {
        get => (bool)GetValue(IsMandatoryProperty);
        set => SetValue(IsMandatoryProperty, value);
    }

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateUserControl), new PropertyMetadata(null, OnValuePropertyChanged));

    public DateTime? Value
    {
        get => (DateTime?)GetValue(ValueProperty);
        set
        {
            // Only a non-null date is copied, so null leaves the parts as they were. The fields
            // are written directly, which skips the part setters and their rebuild.
            if (value.HasValue)
            {
                _month = value.Value.Month;
                _day = value.Value.Day;
                _year = value.Value.Year;
            }
            SetValue(ValueProperty, value);
            OnPropertyChanged(nameof(Value));
        }
    }

    /// <summary>
    /// Bindings change the dependency property through SetValue without running the setter. This
    /// callback therefore sends the new value through the setter to update the parts, then
    /// announces them. Setting the same value again does not come back here, because the callback
    /// fires only on a real change.
    /// </summary>
    private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        var value = e.NewValue as DateTime?;
        if (source is DateUserControl dateControl)
        {
            dateControl.Value = value;
            dateControl.OnPropertyChanged(nameof(Month));
            dateControl.OnPropertyChanged(nameof(Day));
            dateControl.OnPropertyChanged(nameof(Year));
        }
    }

    private int? _month;
    public int? Month
    {
        get => _month;
        set
        {
            if (_month == value) return;
            _month = value;
            OnPropertyChanged(nameof(Month));
            // Until all three parts are set, Value keeps whatever it held.
            if (!Month.HasValue || !Year.HasValue || !Day.HasValue) { return; }
            int daysInMonth = DateTime.DaysInMonth(Year.Value, Month.Value);
            // A day past the month's end clears Value instead of letting the DateTime constructor
            // throw. For example, year 2023, month 2 and day 30 give DaysInMonth 28, so Value
            // becomes null while Day stays 30.
            if (daysInMonth < Day.Value) { Value = null; return; }
            Value = new DateTime(Year.Value, Month.Value, Day.Value);
        }
    }

    private int? _year;
    /// <summary>
    /// Follows the same rebuild rules as Month: moving the year from 2024 to 2023 with month 2 and
    /// day 29 clears Value.
    /// </summary>
    public int? Year
    {
        get => _year;
        set
        {
            if (_year == value) return;
            _year = value;
            OnPropertyChanged(nameof(Year));
            if (!Month.HasValue || !Year.HasValue || !Day.HasValue) { return; }
            int daysInMonth = DateTime.DaysInMonth(Year.Value, Month.Value);
            if (daysInMonth < Day.Value) { Value = null; return; }
            Value = new DateTime(Year.Value, Month.Value, Day.Value);
        }
    }

    private int? _day;
    public int? Day
    {
        get => _day;
        set
        {
            if (_day == value) return;
            _day = value;
            OnPropertyChanged(nameof(Day));
            if (!Month.HasValue || !Year.HasValue || !Day.HasValue) { return; }
            int daysInMonth = DateTime.DaysInMonth(Year.Value, Month.Value);
            if (daysInMonth < Day.Value) { Value = null; return; }
            Value = new DateTime(Year.Value, Month.Value, Day.Value);
        }
    }

    /// <summary>
    /// Each list getter builds a new dictionary on every read, keyed by the number a part holds,
    /// with its display text as the value. Days always run from 1 to 31, whatever the month.
    /// </summary>
    public Dictionary<int, string> DayList
    {
        get
        {
            var days = new Dictionary<int, string>();
            for (int i = 1; i <= 31; i++) { days.Add(i, i.ToString()); }
            return days;
        }
    }

    public Dictionary<int, string> MonthList
    {
        get
        {
            var months = new Dictionary<int, string>();
            for (int i = 1; i <= 12; i++) { months.Add(i, CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(i)); }
            return months;
        }
    }

    public Dictionary<int, string> YearList
    {
        get
        {
            var years = new Dictionary<int, string>();
            // Newest first, from the current year down to 1900. FutureYearList instead holds the
            // current year and the nine after it.
            for (int i = DateTime.Today.Year; i >= 1900; i--) { years.Add(i, i.ToString()); }
            return years;
        }
    }

    public Dictionary<int, string> FutureYearList
    {
        get
        {
            var years = new Dictionary<int, string>();
            for (int i = DateTime.Today.Year; i < DateTime.Today.Year + 10; i++) { years.Add(i, i.ToString()); }
            return years;
        }
    }
    #endregion Public Properties

    #region Public Methods
    public new event PropertyChangedEventHandler PropertyChanged;

    internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public DateUserControl()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // Only the two day-first short date patterns below change the layout; any other pattern
        // keeps the columns from the markup.
        var dateFormat = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

        if (dateFormat == "d/M/yyyy" || dateFormat == "dd/MM/yyyy")
        {
            Grid.SetColumn(DayControl, 0);
            Grid.SetColumn(MonthControl, 2);
            // The month column gets 5 star against 2 for the day, which leaves room for a full
            // month name from MonthList.
            DateGrid.ColumnDefinitions[0].Width = new GridLength(2, GridUnitType.Star);
            DateGrid.ColumnDefinitions[2].Width = new GridLength(5, GridUnitType.Star);
        }
    }
    #endregion Public Methods
}
