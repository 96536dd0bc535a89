/*
 * Edits a month and day as a four-character MMDD string through two combo boxes. Value is a
 * dependency property: when it changes, OnValuePropertyChanged parses its two-digit halves into
 * the private _month and _day fields and raises change notices, so the boxes bound to Month and
 * Day refresh. When the user picks an item, the Month or Day setter rebuilds Value once both parts
 * are set. Each data context change rebinds both boxes to this control's own properties, while
 * DayList and MonthList supply the key-to-label items.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace CyvaTro.UI.Views.EFTS
{
    public partial class PartialDateControl : INotifyPropertyChanged
    {
        private int? _month;
        private int? _day;

        /// <summary>
        ///     Month and day as MMDD for the Value property
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value), typeof(string), typeof(PartialDateControl), new PropertyMetadata(null, OnValuePropertyChanged));

        public PartialDateControl() {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Data context changed
        /// </summary>
        private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs args) {
            // The bindings have this control as Source, so they do not depend on the new data
            // context and are simply rebuilt each time it changes.
            MonthBox.SetBinding(Selector.SelectedValueProperty, GetBinding(nameof(Month)));
            DayBox.SetBinding(Selector.SelectedValueProperty,   GetBinding(nameof(Day)));
        }

        /// <summary>
        /// Creates a binding for combo boxes based on properties of this control.
        /// </summary>
        private Binding GetBinding(string propertyPath) {
            return new Binding {
                Path = new PropertyPath(propertyPath),
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
        }

        /// <summary>
        /// Value property changed
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            // An empty string is treated like null, so it is stored as null and nothing is parsed.
            var ns = e.NewValue as string;
            if (string.IsNullOrEmpty(ns)) {
                ns = null;
            }

            if (source is PartialDateControl dateControl) {
                // Writing back through the setter raises the Value change notice for listeners of
                // PropertyChanged; when an empty string was turned into null this stores null in
                // its place.
                dateControl.Value = ns;

                // NumberStyles.None rejects signs and spaces, so for "0315" month becomes 3 and
                // day 15, but "-1 5" or a string not four long leaves the previous month and day
                // in place.
                if (ns != null && ns.Length == 4
                    && int.TryParse(ns.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out var month)
                    && int.TryParse(ns.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out var day)) {
                    // The fields are set directly rather than through the setters, so parsing does
                    // not rebuild Value and re-enter this callback.
                    dateControl._month = month;
                    dateControl._day = day;
                    dateControl.OnPropertyChanged(nameof(Month));
                    dateControl.OnPropertyChanged(nameof(Day));
                }
            }
        }

        /// <value>
        /// Value property to bind against.
        /// </value>
        public string Value {
            get => (string)GetValue(ValueProperty);
            set {
                SetValue(ValueProperty, value);
                OnPropertyChanged("Value");
            }
        }

        /// <value>
        /// Month value
        /// </value>
        public int? Month {
            get => _month;
            set {
                // The equality check stops the binding echo, in which a box pushing back the same
                // value would otherwise rebuild Value again.
                if (_month == value) {
                    return;
                }

                _month = value;
                OnPropertyChanged(nameof(Month));

                // Value is only written when both parts exist, e.g. Month 3 and Day 7 give "0307";
                // with just one chosen, Value keeps its old content.
                if (Month != null && Day != null) {
                    Value = $"{Month:D2}{Day:D2}";
                }
            }
        }

        /// <value>
        /// Day value
        /// </value>
        public int? Day {
            get => _day;
            set {
                if (_day == value) {
                    return;
                }

                _day = value;
                OnPropertyChanged(nameof(Day));

                if (Month != null && Day != null) {
                    Value = $"{Month:D2}{Day:D2}";
                }
            }
        }

        /// <summary>
        /// Represents a dictionary of all the days in a month.
        /// </summary>
        public Dictionary<int, string> DayList {
            get {
                var d = new Dictionary<int, string>();
                // Every month is offered days 1 to 31, and a new dictionary is built on every
                // read.
                for (var i = 1; i <= 31; i++) {
                    d.Add(i, i.ToString());
                }
                return d;
            }
        }

        /// <summary>
        /// Represents a dictionary of all the months in a year.
        /// </summary>
        public Dictionary<int, string> MonthList {
            get {
                var months = new Dictionary<int, string>();
                for (var j = 1; j <= 12; j++) {
                    // Keys 1 to 12 match the Month values, while the labels come from the current
                    // UI culture.
                    months.Add(j, CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(j));
                }
                return months;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // ReSharper disable once ExplicitCallerInfoArgument
        internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
