/*
 * Moves the Control held in the thumb's DataContext across its Canvas. On each drag step it adds
 * the horizontal and vertical change to the Control's Canvas left and top. Any other DataContext
 * is ignored.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CyvaTro.UI.Views.UserControls;
public class MoveThumb : Thumb
{
    public MoveThumb()
    {
        DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
    }

    private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (DataContext is not Control designerItem) { return; }

        double left = Canvas.GetLeft(designerItem);
        double top = Canvas.GetTop(designerItem);

        Canvas.SetLeft(designerItem, left + e.HorizontalChange);
        Canvas.SetTop(designerItem, top + e.VerticalChange);
    }
}
