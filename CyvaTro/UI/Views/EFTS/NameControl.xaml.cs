using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Model;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.UI.Views.EFTS
{
    public partial class NameControl : INotifyPropertyChanged
    {
        /// <summary>
        /// First, Middle, Last and Suffix read and write straight through this object, so it has to
        /// be assigned before any of them is used. It is assigned only when the data context
        /// carries an EftsFile.
        /// </summary>
        protected Name NameData;

        /// <summary>
        /// IsMatch succeeds if the text contains at least one ASCII letter or hyphen. For
        /// single-character input this admits only A-Z, a-z and '-'.
        /// </summary>
        private static readonly Regex _nameRegex = new("[A-Za-z-]");

        /// <summary>
        ///     Column and Field paths for EFTS
        /// </summary>
        public static readonly DependencyProperty FieldProperty =
            DependencyProperty.Register(nameof(Field), typeof(string), typeof(NameControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register(
                nameof(Column), typeof(string), typeof(NameControl), new PropertyMetadata(null));

        /// <summary>
        ///     This is a full name string (e.g. LLLL-LLLL, FFFF MMMM LLLL, etc.) generated with format type
        ///     constant based on Controls visible.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value), typeof(string), typeof(NameControl), new PropertyMetadata(null, OnValuePropertyChanged));

        /// <summary>
        /// A property-changed callback runs only when the value changes. So this default of 50 is
        /// never copied to the text box's MaxLength; the box keeps its own limit until the property
        /// is set.
        /// </summary>
        public static readonly DependencyProperty FirstNameLengthProperty =
            DependencyProperty.Register(nameof(FirstNameLength), typeof(int), typeof(NameControl), new PropertyMetadata(50, FirstNameLengthCallback));

        public static readonly DependencyProperty MiddleNameLengthProperty =
            DependencyProperty.Register(nameof(MiddleNameLength), typeof(int), typeof(NameControl), new PropertyMetadata(50, MiddleNameLengthCallback));

        public static readonly DependencyProperty LastNameLengthProperty =
            DependencyProperty.Register(
                nameof(LastNameLength), typeof(int), typeof(NameControl), new PropertyMetadata(50, LastNameLengthCallback));

        /// <summary>
        /// GetBinding chooses the rule from this string: exactly "-" gives AlphaOneDash, null or
        /// empty gives Alpha, and anything else (such as the middle name's "- ") gives
        /// AlphaSpecial.
        /// </summary>
        public static readonly DependencyProperty FirstNameSpecialCharsProperty =
            DependencyProperty.Register(nameof(FirstNameSpecialChars), typeof(string), typeof(NameControl), new PropertyMetadata(@"-"));

        public static readonly DependencyProperty MiddleNameSpecialCharsProperty =
            DependencyProperty.Register(nameof(MiddleNameSpecialChars), typeof(string), typeof(NameControl), new PropertyMetadata(@"- "));

        public static readonly DependencyProperty LastNameSpecialCharsProperty =
            DependencyProperty.Register(nameof(LastNameSpecialChars), typeof(string), typeof(NameControl), new PropertyMetadata(@"-"));

        public static readonly DependencyProperty SuffixSpecialCharsProperty =
            DependencyProperty.Register(nameof(SuffixSpecialChars), typeof(string), typeof(NameControl), new PropertyMetadata(""));

        /// <summary>
        ///     Tells us if the Value is changed from the UI. Here because we only want to update the values of the
        ///     name components when an external source updates the underlying value.
        /// </summary>
        public bool ValueChangedFromUI { get; set; }

        public NameControl() {
            InitializeComponent();

            // Makes the labels readable in the designer, where no view model supplies their
            // brushes.
            if (DesignerProperties.GetIsInDesignMode(this)) {
                FirstLabel.Foreground   = new SolidColorBrush(Colors.Black);
                MiddleLabel.Foreground  = new SolidColorBrush(Colors.Black);
                LastLabel.Foreground    = new SolidColorBrush(Colors.Black);
            }

            DataContextChanged              += OnDataContextChanged;
            Loaded                          += OnLoaded;
            // Only the suffix combo box gets this handler, so Delete clears the suffix and no
            // other part.
            SuffixControl.KeyDown           += OnComboBoxKeyDown;
        }

        /// <summary>
        /// The view model taken from the data context
        /// </summary>
        public DemographicBaseViewModel ViewModel => DataContext as DemographicBaseViewModel;

        /// <summary>
        /// Without an EftsFile nothing is bound and NameData stays unset. The order matters:
        /// NameData must be set before the text boxes are bound, because each binding reads its
        /// part from this control at once.
        /// </summary>
        private void OnDataContextChanged(object a, DependencyPropertyChangedEventArgs args) {
            if (ViewModel?.EftsFile == null) {
                return;
            }

            // Only IsMandatory is taken from these properties. It applies to first and last name;
            // middle name and suffix are never mandatory.
            var eftsProps = new EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
            ColumnValidation columnValidation = ViewModel.EftsFile.Validation[Field, Column];
            NameData = ViewModel.EftsFile.Validation.GetName();

            // first name
            FirstControl.SetBinding(TextBox.TextProperty,
                                    GetBinding(columnValidation.ParentValidation, nameof(First), FirstNameSpecialChars,
                                        eftsProps.IsMandatory));
            // middle name
            MiddleControl.SetBinding(TextBox.TextProperty,
                                     GetBinding(columnValidation.ParentValidation, nameof(Middle), MiddleNameSpecialChars));
            // last name
            LastControl.SetBinding(TextBox.TextProperty,
                                   GetBinding(columnValidation.ParentValidation, nameof(Last), LastNameSpecialChars,
                                        eftsProps.IsMandatory));
            // suffix
            SuffixControl.SetBinding(ComboBox.TextProperty,
                                     GetBinding(columnValidation.ParentValidation, nameof(Suffix), string.Empty));
            // Enabled is three-state. True enables the four inputs, false disables the whole
            // control below, and null leaves the current state as it is.
            if (columnValidation.Enabled ?? false) {
                FirstControl.IsEnabled =
                    MiddleControl.IsEnabled =
                        LastControl.IsEnabled =
                            SuffixControl.IsEnabled =
                                true;
            }

            // For suppression of names
            if (columnValidation.Enabled == false) {
                // The control itself is disabled too, not just its inputs. SetBindings later
                // replaces this local IsEnabled with a binding.
                IsEnabled =
                    FirstControl.IsEnabled =
                        MiddleControl.IsEnabled =
                            LastControl.IsEnabled =
                                SuffixControl.IsEnabled =
                                    false;
            }

            // Value is bound after the parts. The initial value therefore runs
            // OnValuePropertyChanged, which reloads the four parts from the validation's name.
            Binding binding = ViewModel.CreateBinding(Field, Column);
            SetBinding(ValueProperty, binding);

            // Queued at Loaded priority so it runs after this data-context change has finished.
            // The IsEnabled binding it sets then overrides the values assigned above.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)SetBindings);
        }

        private void SetBindings() {
            // ReadLocalValue returns UnsetValue only when nothing has set Visibility locally. A
            // Visibility given in markup, or a binding from an earlier call, is kept.
            if (ReadLocalValue(VisibilityProperty) == DependencyProperty.UnsetValue) {
                // With no Source, this path resolves against the DataContext, indexed by Field and
                // Column.
                var visibilityBinding = new Binding {
                    Path = new PropertyPath("Visibility[(0),(1)]", Field, Column),
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };

                SetBinding(VisibilityProperty, visibilityBinding);
            }

            // Unlike visibility, this binding is always applied and replaces any local IsEnabled.
            var enabledBinding = new Binding {
                Path = new PropertyPath("Enabled[(0),(1)]", Field, Column),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            SetBinding(IsEnabledProperty, enabledBinding);
        }

        /// <summary>
        ///     Creates a binding for text boxes based on properties of this control.
        /// </summary>
        /// <param name="propertyPath">The name of the property.</param>
        /// <param name="specialChars">Validation for special characters.</param>
        /// <param name="isMandatory">Check for empty or null values.</param>
        /// <returns>Binding for the property on this class.</returns>
        private Binding GetBinding(FieldValidation parentValidation, string propertyPath, string specialChars, bool isMandatory = false) {
            // The binding's source is this control, so the text boxes edit First, Middle, Last and
            // Suffix, which write into NameData.
            var binding = new Binding {
                Path = new PropertyPath(propertyPath),
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            // A column named after the property is added to the parent only if no column with the
            // same Column already exists. The rules below use this new instance even when the
            // existing one is kept.
            var columnProps = new ColumnValidation(parentValidation, propertyPath) {
                Name = propertyPath,
                Mandatory = isMandatory,
                SpecialChars = specialChars
            };

            if (parentValidation.Columns.Exists(x => x.Column == columnProps.Column) == false) {
                parentValidation.Columns.Add(columnProps);
            }

            // The comparison is exact. "-" and "- " take different rules.
            if (specialChars == "-") {
                binding.ValidationRules.Add(new EftsValidationRule(new AlphaOneDash(columnProps)));
            }
            else if (string.IsNullOrEmpty(specialChars)) {
                binding.ValidationRules.Add(new EftsValidationRule(new Alpha(columnProps)));
            }
            else {
                binding.ValidationRules.Add(new EftsValidationRule(new AlphaSpecial(columnProps)));
            }

            // ViewModel.EftsFile is non-null here, because OnDataContextChanged returns before
            // binding when it is null.
            if (isMandatory) {
                var mandatoryRule = new Mandatory(columnProps, ViewModel.EftsFile);
                binding.ValidationRules.Add(new EftsValidationRule(mandatoryRule));
            }

            return binding;
        }

        /// <summary>
        /// Called on combo box key down
        /// </summary>
        private void OnComboBoxKeyDown(object sender, KeyEventArgs e) {
            // Call base implementation
            base.OnKeyDown(e);

            // Check if null
            if (sender is not ComboBox cb) {
                return;
            }

            // Check if delete to clear the box
            if (e.Key == Key.Delete) {
                // An index of -1 clears the selection, leaving the suffix empty.
                cb.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Called on Loaded event
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs) {
            // Column widths are shared only when this control sits directly inside a Grid.
            if (Parent is not Grid grid) {
                return;
            }
            // Columns 0 and 2 of the parent grid and the inner grid are kept equal so labels line
            // up across rows.
            SetWidestGridWidth(grid, Grid, 0);
            SetWidestGridWidth(grid, Grid, 2);
        }

        /// <summary>
        /// Sets the width of the column
        /// </summary>
        /// <param name="parent">The parent grid control</param>
        /// <param name="child">The child grid control</param>
        /// <param name="position">The position of the column</param>
        public static void SetWidestGridWidth(Grid parent, Grid child, int position) {
            // The wider column wins and both end up with a fixed pixel width. For example, child
            // 80 and parent 120 gives the child 120; child 150 and parent 120 gives the parent
            // 150. A child width of 1 or less is treated as unmeasured and leaves the parent
            // unchanged. Both grids need a column at position.
            if (child.ColumnDefinitions[position].ActualWidth < parent.ColumnDefinitions[position].ActualWidth) {
                child.ColumnDefinitions[position].Width = new GridLength(parent.ColumnDefinitions[position].ActualWidth);
            }
            else if (child.ColumnDefinitions[position].ActualWidth > 1) {
                parent.ColumnDefinitions[position].Width = new GridLength(child.ColumnDefinitions[position].ActualWidth);
            }
        }

        public string Field {
            get => (string)GetValue(FieldProperty);
            set => SetValue(FieldProperty, value);
        }

        public string Column {
            get => (string)GetValue(ColumnProperty);
            set => SetValue(ColumnProperty, value);
        }

        /// <summary>
        /// Bindings and styles call SetValue directly. PropertyChanged is raised only when this CLR
        /// setter is used.
        /// </summary>
        public string Value {
            get => (string)GetValue(ValueProperty);
            set {
                SetValue(ValueProperty, value);
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Value property changed
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            if (source is not NameControl nc) {
                return;
            }

            // Unless the change came from typing here, the parts are reloaded from the
            // validation's name object, not parsed from e.NewValue. This needs ViewModel and its
            // EftsFile.
            if (!nc.ValueChangedFromUI) {
                var nameParser = nc.ViewModel.EftsFile.Validation.GetName();
                nc.First = nameParser.First;
                nc.Middle = nameParser.Middle;
                nc.Last = nameParser.Last;
                nc.Suffix = nameParser.Suffix;
            }

            // Always cleared, so a UI-originated change skips exactly one reload.
            nc.ValueChangedFromUI = false;
        }

        /// <value>
        /// The first name length based on the EFTS Validation.
        /// </value>
        public int FirstNameLength {
            get => (int)GetValue(FirstNameLengthProperty);
            set => SetValue(FirstNameLengthProperty, value);
        }

        /// <summary>
        /// First name length property changed
        /// </summary>
        private static void FirstNameLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            if (source is NameControl nc) {
                // This caps only what can be typed. Text that arrives through the binding is not
                // trimmed.
                nc.FirstControl.MaxLength = ((int)e.NewValue);
            }
        }

        /// <value>
        /// The middle name length based on the EFTS Validation.
        /// </value>
        public int MiddleNameLength {
            get => (int)GetValue(MiddleNameLengthProperty);
            set => SetValue(MiddleNameLengthProperty, value);
        }

        /// <summary>
        /// Middle name length property changed
        /// </summary>
        private static void MiddleNameLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            if (source is NameControl nc) {
                nc.MiddleControl.MaxLength = ((int)e.NewValue);
            }
        }

        /// <value>
        /// The last name length based on the EFTS Validation.
        /// </value>
        public int LastNameLength {
            get => (int)GetValue(LastNameLengthProperty);
            set => SetValue(LastNameLengthProperty, value);
        }

        /// <summary>
        /// Last name length property changed
        /// </summary>
        private static void LastNameLengthCallback(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            if (source is NameControl nc) {
                nc.LastControl.MaxLength = ((int)e.NewValue);
            }
        }

        /// <value>
        /// The special chars property accepted by EF Check
        /// </value>
        public string FirstNameSpecialChars {
            get => (string)GetValue(FirstNameSpecialCharsProperty);
            set => SetValue(FirstNameSpecialCharsProperty, value);
        }

        /// <value>
        /// The special chars property accepted by EF Check
        /// </value>
        public string MiddleNameSpecialChars {
            get => (string)GetValue(MiddleNameSpecialCharsProperty);
            set => SetValue(MiddleNameSpecialCharsProperty, value);
        }

        /// <value>
        /// The special chars property accepted by EF Check
        /// </value>
        public string LastNameSpecialChars {
            get => (string)GetValue(LastNameSpecialCharsProperty);
            set => SetValue(LastNameSpecialCharsProperty, value);
        }

        /// <value>
        /// The special chars property accepted by EF Check
        /// </value>
        public string SuffixSpecialChars {
            get => (string)GetValue(SuffixSpecialCharsProperty);
            set => SetValue(SuffixSpecialCharsProperty, value);
        }

        // First, Middle, Last, Suffix property
        #region Name Properties

        /// <value>
        /// First name based on the text in Control and the format type set in constructor
        /// </value>
        public string First {
            // Setting First does not rebuild Value; that happens in NameChanged when the text
            // box's text changes.
            get => NameData.First;
            set {
                if (NameData.First == value) {
                    return;
                }
                NameData.First = value;
                OnPropertyChanged();
            }
        }

        /// <value>
        /// Middle name based on the text in Control and the format type set in constructor
        /// </value>
        public string Middle {
            get => NameData.Middle;
            set {
                if (NameData.Middle == value) {
                    return;
                }
                NameData.Middle = value;
                OnPropertyChanged();
            }
        }

        /// <value>
        /// Last name based on the text in Control and the format type set in constructor
        /// </value>
        public string Last {
            get => NameData.Last;
            set {
                if (NameData.Last == value) {
                    return;
                }
                NameData.Last = value;
                OnPropertyChanged();
            }
        }

        /// <value>
        /// Suffix name based on the text in Control and the format type set in constructor
        /// </value>
        public string Suffix {
            get => NameData.Suffix;
            set {
                if (NameData.Suffix == value) {
                    return;
                }
                NameData.Suffix = value;
                // Unlike the other parts, the suffix setter pushes the full name to Value itself.
                // The flag stops OnValuePropertyChanged from overwriting the parts it was built
                // from.
                ValueChangedFromUI = true;
                Value = NameData.FullName;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        ///     Call back to update the Value property based on the text in controls
        /// </summary>
        private void NameChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            // The flag is set before Value and cleared after it. If the full name is unchanged, no
            // callback runs, and the explicit reset below keeps the flag from leaking into the
            // next external update.
            ValueChangedFromUI = true;
            // setting value with full name for binding to get an update value event.
            Value = NameData.FullName;
            ValueChangedFromUI = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // ReSharper disable once ExplicitCallerInfoArgument
        internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called when the user types in the control
        /// </summary>
        private void LastControl_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Marking the input handled drops the character before it reaches the text box.
            e.Handled = !_nameRegex.IsMatch(e.Text);
        }

        /// <summary>
        /// Called when the user presses a key in the control
        /// </summary>
        private void LastControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Space does not reach PreviewTextInput in a TextBox, so it is blocked here instead.
            if (e.Key == Key.Space) {
                e.Handled = true;
            }
        }
    }
}
