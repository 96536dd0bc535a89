/*
 * Splits a nullable date into month, day and year selectors and keeps them in step with the Value
 * dependency property. When the data context changes, each selector's SelectedValue is bound to
 * this control's Month, Day or Year property, with a mandatory rule when IsMandatory is set.
 * Setting a part rebuilds Value once all three are present, or clears it when that day does not
 * exist in that month. Setting Value copies its parts back and raises their notifications. On
 * load, day-first cultures put the day selector ahead of the month.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Lite.Views.Shared.Input
{
    /// <summary>
    /// Interaction logic for DateControl.xaml
    /// </summary>
    public partial class DateControl : INotifyPropertyChanged
    {

        #region Dependency Properties
        public static readonly DependencyProperty IsYearVisibleProperty = DependencyProperty.Register(
            "IsYearVisible", typeof(bool), typeof(DateControl), new PropertyMetadata(true));

        /// <summary>
        /// Read only in OnDataContextChanged, so it must be set before the data context arrives for
        /// the mandatory rule to be attached.
        /// </summary>
        public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register(
            "IsMandatory", typeof(bool), typeof(DateControl), new PropertyMetadata(false));

        /// <summary>
        /// Registered without a two-way default, so an outside binding on Value needs Mode=TwoWay
        /// to receive dates built from the selectors.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateControl), new PropertyMetadata(null, OnValuePropertyChanged));

        #endregion

        public DateControl()
        {
            InitializeComponent();

            Loaded += OnLoaded;

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Replaces all three selector bindings each time the data context changes.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var isRequired = this.IsMandatory;

            MonthControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Month", isRequired));
            DayControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Day", isRequired));
            YearControl.SetBinding(Selector.SelectedValueProperty, GetBinding("Year", isRequired));
        }

        /// <summary>
        /// The source is this control, so each selector reads and writes the Month, Day or Year
        /// property here, and the PropertyChanged trigger pushes each pick at once rather than when
        /// focus is lost.
        /// </summary>
        private Binding GetBinding(string propertyPath, bool isRequired)
        {
            var binding = new Binding
            {
                Path = new PropertyPath(propertyPath),
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            if (isRequired)
            {
                binding.ValidationRules.Add(new EftsValidationRule(new Mandatory(null, null)));
            }

            return binding;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var shortDatePattern = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
            // Only these two exact patterns trigger the day-first layout; any other pattern keeps
            // the existing column order. The day column then gets 2 star units and the month
            // column 5, leaving more room for month names.
            if (shortDatePattern is "d/M/yyyy" or "dd/MM/yyyy")
            {
                Grid.SetColumn(DayControl, 0);
                Grid.SetColumn(MonthControl, 2);

                DateGrid.ColumnDefinitions[0].Width = new GridLength(2d, GridUnitType.Star);
                DateGrid.ColumnDefinitions[2].Width = new GridLength(5d, GridUnitType.Star);
            }
        }

        public bool IsYearVisible
        {
            get => (bool) GetValue(IsYearVisibleProperty);
            set => SetValue(IsYearVisibleProperty, value);
        }

        public bool IsMandatory
        {
            get => (bool) GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public DateTime? Value
        {
            get => (DateTime?) GetValue(ValueProperty);
            set
            {
                // A null value leaves the previous parts in place, so the selectors keep their
                // last picks while Value is cleared, for example after choosing 31 with April.
                if (value != null)
                {
                    _month = value?.Month;
                    _day = value?.Day;
                    _year = value?.Year;
                }

                SetValue(ValueProperty, value);

                OnPropertyChanged();

            }
        }

        /// <summary>
        /// Runs for changes from bindings too, which skip the CLR setter. Going through the setter
        /// copies the parts into the backing fields, which bypasses the part setters, so their
        /// notifications are raised here.
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var value = e.NewValue as DateTime?;
            if (source is DateControl d)
            {
                d.Value = value;
                d.OnPropertyChanged("Month");
                d.OnPropertyChanged("Day");
                d.OnPropertyChanged("Year");
            }
        }

        private int? _month;
        /// <summary>
        /// Value is assembled only when all three parts are set. In a non-leap year, Month 2 with
        /// Day 30 gives DaysInMonth 28, which is below 30, so Value becomes null.
        /// </summary>
        public int? Month
        {
            get => _month;
            set
            {
                // Ignoring an unchanged part avoids rebuilding Value when a selector writes back
                // the same number.
                if(_month == value) return;
                _month = value;

                OnPropertyChanged();

                if(Month == null || Year == null || Day == null) return;
                // DaysInMonth throws for a month outside 1–12 or a year outside 1–9999; the lists
                // below stay within those ranges.
                if (DateTime.DaysInMonth(Year.Value, Month.Value) >= Day.Value)
                    Value = new DateTime(Year.Value, Month.Value, Day.Value);
                else Value = null;
                
            }
        }

        private int? _year;
        /// <summary>
        /// Same rebuild rule as Month; a year change alone can clear or restore a 29 February.
        /// </summary>
        public int? Year
        {
            get => _year;
            set
            {
                if(_year == value) return;
                _year = value;

                OnPropertyChanged();

                if (Month == null || Year == null || Day == null) return;
                if (DateTime.DaysInMonth(Year.Value, Month.Value) >= Day.Value)
                    Value = new DateTime(Year.Value, Month.Value, Day.Value);
                else Value = null;
            }
        }

        private int? _day;
        /// <summary>
        /// Same rebuild rule as Month; the check filters out the impossible days that the 31-entry
        /// list offers.
        /// </summary>
        public int? Day
        {
            get => _day;
            set
            {
                if(_day == value) return;
                _day = value;

                OnPropertyChanged();

                if (Month == null || Year == null || Day == null) return;
                if (DateTime.DaysInMonth(Year.Value, Month.Value) >= Day.Value)
                    Value = new DateTime(Year.Value, Month.Value, Day.Value);
                else Value = null;
            }
        }

        /// <summary>
        /// Builds a new dictionary on each read, mapping keys 1 to 31 to their digit strings.
        /// </summary>
        public static Dictionary<int, string> DayList
        {
            get
            {
                var days = new Dictionary<int, string>();
                for (var i = 1; i <= 31; i++)
                {
                    days.Add(i, i.ToString());
                }
                return days;
            }
        }

        /// <summary>
        /// Maps keys 1 to 12 to full month names from the current UI culture.
        /// </summary>
        public static Dictionary<int, string> MonthList
        {
            get
            {
                var months = new Dictionary<int, string>();
                for (var i = 1; i <= 12; i++)
                {
                    months.Add(i, CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(i));
                }
                return months;
            }
        }

        /// <summary>
        /// Counts down from the current year to 1900 inclusive, so if today's year is Y the list
        /// holds Y − 1899 entries, newest first.
        /// </summary>
        public static Dictionary<int, string> YearList
        {
            get
            {

                var years = new Dictionary<int, string>();
                for (var i = DateTime.Today.Year; i >= 1900; i--)
                {
                    years.Add(i, i.ToString());
                }
                return years;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
