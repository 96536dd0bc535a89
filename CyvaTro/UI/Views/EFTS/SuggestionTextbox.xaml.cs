/*
 * Text box for one field of an EFTS file that autocompletes from a named list table. When the
 * DataContext becomes a view model with a file, the inner ValueControl is bound to the
 * Field/Column value, the suggestion list is loaded and a tooltip is set from the validation
 * description, while the visibility and enabled bindings are added later through the dispatcher.
 * On Loaded the field's maximum length and upper-case rule are applied. Each time the user
 * lengthens the text, the first matching suggestion is filled in with its remaining part selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyvaTro.UI.Views.EFTS
{
	/// <summary>
	/// Interaction logic for SuggestionTextbox.xaml
	/// </summary>
	public partial class SuggestionTextbox
	{
		#region Properties

		public static readonly System.Windows.DependencyProperty SuggestionsProperty = System.Windows.DependencyProperty.Register(
			"Suggestions", typeof(string), typeof(SuggestionTextbox), new System.Windows.PropertyMetadata(string.Empty));

		public static readonly System.Windows.DependencyProperty FieldProperty = System.Windows.DependencyProperty.Register("Field", typeof(string), typeof(SuggestionTextbox), new System.Windows.PropertyMetadata(string.Empty));

		public static readonly System.Windows.DependencyProperty ColumnProperty = System.Windows.DependencyProperty.Register("Column", typeof(string), typeof(SuggestionTextbox), new System.Windows.PropertyMetadata(null));

		/// <summary>
		/// The name of the list table to use for autocompletion.
		/// </summary>
		public string Suggestions
		{
			get => (string)GetValue(SuggestionsProperty);
			set => SetValue(SuggestionsProperty, value);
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

		public CyvaTro.UI.ViewModel.DemographicBaseViewModel ViewModel => DataContext as CyvaTro.UI.ViewModel.DemographicBaseViewModel;

		#endregion

		public SuggestionTextbox()
		{
			InitializeComponent();
			ValueControl.TextChanged += SuggestionBoxOnTextChanged;
			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
		}

		private void SetBindings()
		{
			// A Visibility already set locally, by value or by binding, wins; only when none is
			// present is it bound to the view model's Visibility indexer with Field and Column as
			// arguments.
			if (ReadLocalValue(VisibilityProperty) == System.Windows.DependencyProperty.UnsetValue)
			{
				var visibilityBinding = new System.Windows.Data.Binding
				{
					Path = new System.Windows.PropertyPath("Visibility[(0),(1)]", Field, Column),
					UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
				};
				SetBinding(VisibilityProperty, visibilityBinding);
			}

			var enableBinding = new System.Windows.Data.Binding
			{
				Path = new System.Windows.PropertyPath("Enabled[(0),(1)]", Field, Column),
				UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
			};

			// Once this runs, the binding replaces the IsEnabled value assigned in
			// OnDataContextChanged.
			SetBinding(IsEnabledProperty, enableBinding);
		}

		private List<string> SuggestionValues { get; set; }

		private void UpdateItemSource()
		{
			// With no table name SuggestionValues stays null, and the text changed handler then
			// suggests nothing.
			if (!string.IsNullOrEmpty(Suggestions))
			{
				SuggestionValues = ViewModel.GetListTable(Suggestions);
			}
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			var validation = ViewModel.EftsFile.Validation[Field, Column];
			if (validation == null)
			{
				return;
			}

			// Only a non-null maximum is applied; otherwise MaxLength keeps its current value.
			if (validation.Length?.Maximum is { } maximum)
			{
				ValueControl.MaxLength = maximum;
			}

			if (validation.UpperCase == true)
			{
				ValueControl.CharacterCasing = System.Windows.Controls.CharacterCasing.Upper;
			}
		}

		private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			if (ViewModel?.EftsFile == null)
			{
				return;
			}

			var properties = new Model.EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
			var controlValidation = ViewModel.EftsFile.Validation[Field, Column];

			var binding = ViewModel.CreateBinding(Field, Column);
			ValueControl.SetBinding(System.Windows.Controls.TextBox.TextProperty, binding);

			// Posted at Loaded priority, so SetBindings runs after this handler returns rather
			// than during the DataContext change.
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(SetBindings));

			IsEnabled = properties.IsEnabled;

			UpdateItemSource();

			var tooltip = controlValidation?.Description;
			if (!string.IsNullOrEmpty(tooltip))
			{
				ToolTip = new System.Windows.Controls.ToolTip
				{
					Content = tooltip,
				};
			}
		}

		private int _selectionStart;
		private int _selectionLength;
		private string _currentInput = "";
		private string _currentSuggestion = "";
		private string _currentText = "";

		private void SuggestionBoxOnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			var input = ValueControl.Text;

			// Suggest only when the text grew and is not the suggestion just written. Example:
			// with suggestions SMITH and SMALL, the text goes from "s" to "sm"; SMITH matches
			// ignoring case, the text becomes SMITH with "ITH" selected, so further typing
			// replaces that part. Writing Text raises this handler again, and that nested call
			// sees input equal to _currentSuggestion and only records it. A backspace shortens the
			// text, so no suggestion is forced back in.
			if (input.Length > _currentInput.Length && input != _currentSuggestion)
			{
				
				// Null when nothing matches, which also means the next change is not skipped as a
				// repeat of the suggestion.
				_currentSuggestion = SuggestionValues?.FirstOrDefault(x => x.ToLower().StartsWith(input.ToLower()));

				if( _currentSuggestion != null )
				{ 
					_currentText = _currentSuggestion;
					_selectionStart = input.Length;                
					_selectionLength = _currentSuggestion.Length - input.Length;
					ValueControl.Text = _currentText;            
					ValueControl.Select(_selectionStart, _selectionLength);
				}
			}

            // After a suggestion is written, the outer call runs last and sets this back to the
            // typed text, "sm" in the example above.
            _currentInput = input;
		}
	}
}
