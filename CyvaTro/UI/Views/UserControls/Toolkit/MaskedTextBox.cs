/*
 * Keeps the masked content in a MaskedTextProvider. Typed characters, Back and Delete are applied
 * to the provider, and Text and Value are then rebuilt from it, while a Value set from outside is
 * laid into the mask character by character. Without a mask it is a plain TextBox whose Value is
 * its text, or null when empty. _updating stops the control's own changes to Text and Value from
 * feeding back into each other.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.UI.Views.UserControls.Toolkit
{
    /// <summary>
    /// A TextBox that takes input through a mask (the <see cref="MaskedTextProvider"/> mask language).
    /// <see cref="Value"/> holds the characters typed, without the mask's literals and prompts.
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register(nameof(Mask), typeof(string), typeof(MaskedTextBox),
                new PropertyMetadata(null, (d, _) => ((MaskedTextBox)d).OnMaskChanged()));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(object), typeof(MaskedTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, _) => ((MaskedTextBox)d).OnValueChanged()));

        private MaskedTextProvider _provider;
        private bool _updating;

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private void OnMaskChanged()
        {
            // Prompt positions show as spaces, and a new mask at once lays the current Value into
            // the new provider.
            _provider = string.IsNullOrEmpty(Mask) ? null : new MaskedTextProvider(Mask) { PromptChar = ' ' };
            OnValueChanged();
        }

        private void OnValueChanged()
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            if (_provider is null)
            {
                Text = Value?.ToString() ?? string.Empty;
            }
            else
            {
                _provider.Clear();
                var text = Value?.ToString() ?? string.Empty;
                // Each character is inserted at the cursor or the next edit position after it, and
                // rejected characters are skipped. With mask 000-0000, Value "5551234" shows as
                // "555-1234".
                for (int i = 0, position = 0; i < text.Length && position < _provider.Length; i++)
                {
                    if (_provider.InsertAt(text[i], position, out var testPosition, out _))
                    {
                        position = testPosition + 1;
                    }
                }
                Text = _provider.ToDisplayString();
            }
            _updating = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_updating)
            {
                return;
            }
            // Text changed outside the handlers below, by a paste or from code, is replayed into
            // the provider the same way. UpdateFromProvider sets _updating itself, so its rewrite
            // of Text does not come back here.
            if (_provider is not null)
            {
                var text = Text;
                _provider.Clear();
                for (int i = 0, position = 0; i < text.Length && position < _provider.Length; i++)
                {
                    if (_provider.InsertAt(text[i], position, out var testPosition, out _))
                    {
                        position = testPosition + 1;
                    }
                }
                UpdateFromProvider(CaretIndex);
                return;
            }
            _updating = true;
            Value = string.IsNullOrEmpty(Text) ? null : Text;
            _updating = false;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (_provider is null)
            {
                base.OnPreviewTextInput(e);
                return;
            }
            // The TextBox never inserts input itself. A selection is removed first, then each
            // character replaces the next edit position, stopping at the first character the mask
            // rejects.
            e.Handled = true;
            var position = CaretIndex;
            if (SelectionLength > 0)
            {
                _provider.RemoveAt(SelectionStart, SelectionStart + SelectionLength - 1);
            }
            foreach (var c in e.Text)
            {
                // This gives -1 past the last edit position, and the caret then goes to the end.
                position = _provider.FindEditPositionFrom(position, true);
                if (position < 0 || !_provider.Replace(c, position))
                {
                    break;
                }
                position++;
            }
            UpdateFromProvider(position < 0 ? _provider.Length : position);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (_provider is not null && (e.Key == Key.Back || e.Key == Key.Delete))
            {
                e.Handled = true;
                // Back targets the character before the caret and Delete the one after, or either
                // key targets the whole selection. Edit positions become prompts, literals stay
                // and nothing shifts. For example, Back at caret 4 in "555-1234" hits the dash, so
                // only the caret moves, to 3.
                var start = SelectionLength > 0 ? SelectionStart : e.Key == Key.Back ? CaretIndex - 1 : CaretIndex;
                var end = SelectionLength > 0 ? SelectionStart + SelectionLength - 1 : start;
                if (start >= 0 && end < _provider.Length)
                {
                    for (var i = end; i >= start; i--)
                    {
                        if (_provider.IsEditPosition(i))
                        {
                            _provider.Replace(_provider.PromptChar, i);
                        }
                    }
                    UpdateFromProvider(start);
                }
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        private void UpdateFromProvider(int caretIndex)
        {
            _updating = true;
            Text = _provider.ToDisplayString();
            // Literals are left out and blank ends are trimmed, so "555-1234" gives Value
            // "5551234" and an empty mask gives null.
            var value = _provider.ToString(false, false).Trim();
            Value = string.IsNullOrEmpty(value) ? null : value;
            CaretIndex = System.Math.Min(caretIndex, Text.Length);
            _updating = false;
        }
    }
}
