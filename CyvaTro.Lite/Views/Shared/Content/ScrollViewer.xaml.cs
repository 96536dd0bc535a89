/*
 * Extends the standard scroll viewer with touch panning and its own mouse-wheel scrolling, while
 * keeping the base control's default style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CyvaTro.Lite.Views.Shared.Content;

public class ScrollViewer : System.Windows.Controls.ScrollViewer
{
    public ScrollViewer()
    {
        // The style is looked up under the base ScrollViewer type, so this subclass takes the
        // stock look.
        DefaultStyleKey = typeof(System.Windows.Controls.ScrollViewer);

        PanningMode = PanningMode.Both;
        PanningDeceleration = 1;
        PanningRatio = 1.0;

        PreviewMouseWheel += ScrollViewer_PreviewMouseWheel;
    }

    private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // The offset moves by the raw wheel delta: a delta of 120 scrolls up by 120. Marking the
        // event handled stops the base control from also scrolling for the same wheel turn.
        if (sender is ScrollViewer scrollViewer) scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
        e.Handled = true;
    }
}
