/*
 * Render wraps a zero-size measure and arrange in BeginInit and EndInit, then calls UpdateLayout
 * to finish any pending layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Documents
{
    public class VirtualControl : UserControl
    {
        public VirtualControl() : base()
        {
        }

        public void Render()
        {
            BeginInit();
            Measure(new Size(0, 0));
            Arrange(new Rect(new Size(0, 0)));
            EndInit();
            UpdateLayout();
        }
    }
}
