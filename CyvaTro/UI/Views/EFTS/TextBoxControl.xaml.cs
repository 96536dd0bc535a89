/*
 * Text box bound to one Field/Column/Row value of an EFTS file through its view model. On each
 * DataContext change to a view model with a file, it binds Text, attaches re-checks for validation
 * rules that depend on another field, applies length, casing and tooltip from the field's
 * validation, and posts the visibility and enabled bindings to the dispatcher.
 */
using System;

namespace CyvaTro.UI.Views.EFTS
{
	/// <summary>
	/// Interaction logic for TextBoxControl.xaml
	/// </summary>
	public partial class TextBoxControl
	{
		#region Properties

		public static readonly System.Windows.DependencyProperty FieldProperty = System.Windows.DependencyProperty.Register("Field", typeof(string), typeof(TextBoxControl), new System.Windows.PropertyMetadata(string.Empty));

		public static readonly System.Windows.DependencyProperty ColumnProperty = System.Windows.DependencyProperty.Register("Column", typeof(string), typeof(TextBoxControl), new System.Windows.PropertyMetadata(null));

		public static readonly System.Windows.DependencyProperty RowProperty = System.Windows.DependencyProperty.Register("Row", typeof(int), typeof(TextBoxControl), new System.Windows.PropertyMetadata(0));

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

		public int Row
		{
			get => (int)GetValue(RowProperty);
			set => SetValue(RowProperty, value);
		}

		public CyvaTro.UI.ViewModel.DemographicBaseViewModel ViewModel => DataContext as CyvaTro.UI.ViewModel.DemographicBaseViewModel;

		#endregion

		public TextBoxControl()
		{
			InitializeComponent();

			DataContextChanged += OnDataContextChanged;
		}

		public void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs args)
		{
			if (ViewModel?.EftsFile == null)
			{
				return;
			}

			// Row is passed as well, and defaults to 0; the binding goes on this control's own
			// Text.
			var binding = ViewModel.CreateBinding(Field, Column, Row);

			SetBinding(System.Windows.Controls.TextBox.TextProperty, binding);

			// For each EftsValidationRule whose function names a TargetField, a handler on the
			// demographic's PropertyChanged reassigns Text to itself whenever that named property
			// changes. The handler is added on every DataContext change that reaches this point.
			foreach (var rule in binding.ValidationRules)
			{
				if (rule is CyvaTro.UI.ViewModel.EftsValidationRule eftsValidationRule && !string.IsNullOrEmpty(eftsValidationRule.ValidationFunction.TargetField))
				{
					ViewModel.EftsFile.Demographic.PropertyChanged += (x, changedArgs) =>
					{
						if (changedArgs.PropertyName == eftsValidationRule.ValidationFunction.TargetField)
						{
							Text = Text;
						}
					};
				}
			}

			SetProperties();

			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(SetBindings));

			var properties = new Model.EftsControlProperties(ViewModel.EftsFile.Validation, Field, Column);
		}

		private void SetProperties()
		{
			// Without a validation entry for Field and Column, neither limits nor a tooltip are
			// set.
			var validation = ViewModel.EftsFile.Validation[Field, Column];
			if (validation == null)
			{
				return;
			}

			// Only a non-null maximum overrides MaxLength; UpperCase is nullable, so only true
			// forces upper case.
			if (validation.Length?.Maximum is { } maximum)
			{
				MaxLength = maximum;
			}

			if (validation.UpperCase == true)
			{
				CharacterCasing = System.Windows.Controls.CharacterCasing.Upper;
			}

			var tooltip = validation?.Description;
			if (string.IsNullOrEmpty(tooltip))
			{
				return;
			}

			ToolTip = new System.Windows.Controls.ToolTip
			{
				Content = tooltip,
			};
		}

		private void SetBindings()
		{
			// Skipped if Visibility already has a local value or binding, so settings from markup
			// stay; otherwise it follows the view model's Visibility indexer for Field and Column.
			if (ReadLocalValue(VisibilityProperty) == System.Windows.DependencyProperty.UnsetValue)
			{
				var visibilityBinding = new System.Windows.Data.Binding
				{
					Path = new System.Windows.PropertyPath("Visibility[(0),(1)]", Field, Column),
					UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
				};

				SetBinding(VisibilityProperty, visibilityBinding);
			}

			// IsEnabled is bound to the Enabled indexer in every case, with no check for a local
			// value.
			var enableBinding = new System.Windows.Data.Binding
			{
				Path = new System.Windows.PropertyPath("Enabled[(0),(1)]", Field, Column),
				UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
			};

			SetBinding(IsEnabledProperty, enableBinding);
		}
	}
}
