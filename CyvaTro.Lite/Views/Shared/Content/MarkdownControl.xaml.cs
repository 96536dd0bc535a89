/*
 * Exposes text alignment and line height as dependency properties for a template or style to bind;
 * it has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Shared.Content;

public class MarkdownControl : UserControl
{
    public static readonly DependencyProperty TextAlignmentProperty =
        DependencyProperty.Register(nameof(TextAlignment), typeof(TextAlignment),
            typeof(MarkdownControl), new PropertyMetadata(TextAlignment.Left));

    /// <summary>
    /// Defaults to 38.0 when no value is set.
    /// </summary>
    public static readonly DependencyProperty LineHeightProperty =
        DependencyProperty.Register(nameof(LineHeight), typeof(double), typeof(MarkdownControl),
            new PropertyMetadata(38.0));

    public MarkdownControl()
    {
        // Implicit style lookup is keyed on this type, so the style for it supplies its look.
        DefaultStyleKey = typeof(MarkdownControl);
    }

    public TextAlignment TextAlignment
    {
        get => (TextAlignment)GetValue(TextAlignmentProperty);
        set => SetValue(TextAlignmentProperty, value);
    }

    public double LineHeight
    {
        get => (double)GetValue(LineHeightProperty);
        set => SetValue(LineHeightProperty, value);
    }
}
