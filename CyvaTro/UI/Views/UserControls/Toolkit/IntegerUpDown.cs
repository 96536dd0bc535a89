/*
 * Keeps Text and the nullable Value in step both ways, with _updating stopping each side's change
 * from echoing back. Text that is not a whole number makes Value null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.UI.Views.UserControls.Toolkit
{
    /// <summary>
    /// A TextBox for a whole number; the Up and Down keys step the value.
    /// </summary>
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(int?), typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((IntegerUpDown)d).OnValueChanged()));

        private bool _updating;

        public int? Value
        {
            get => (int?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private void OnValueChanged()
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            Text = Value?.ToString() ?? string.Empty;
            _updating = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_updating)
            {
                return;
            }
            _updating = true;
            // The flag stops the resulting OnValueChanged, so typed "007" stays as typed while
            // Value becomes 7.
            Value = int.TryParse(Text, out var value) ? value : null;
            _updating = false;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Only typed text that parses as an int or is a minus sign gets through, so "5-" can
            // still be typed, and it then gives a null Value.
            e.Handled = !int.TryParse(e.Text, out _) && e.Text != "-";
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key is Key.Up or Key.Down)
            {
                // An empty box counts as 0, so Up makes 1 and Down makes -1; no bounds apply.
                Value = (Value ?? 0) + (e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
