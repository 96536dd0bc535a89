/*
 * Sets a TextBox's CharacterCasing from an attached boolean. The registration sends each value
 * change to OnIsEnabledChanged, which switches the casing between Upper and Normal.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.UI.Behavior
{
    /// <summary>
    /// Attached property that makes a TextBox type upper case.
    /// </summary>
    public static class TextBoxUpperCaseBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TextBoxUpperCaseBehavior),
                new PropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj) => (bool)obj.GetValue(IsEnabledProperty);

        public static void SetIsEnabled(DependencyObject obj, bool value) => obj.SetValue(IsEnabledProperty, value);

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets other than a TextBox are ignored. The default false never fires the
            // callback, so the casing stays untouched until the property is set.
            if (d is TextBox textBox)
            {
                textBox.CharacterCasing = (bool)e.NewValue ? CharacterCasing.Upper : CharacterCasing.Normal;
            }
        }
    }
}
