/*
 * Resizes the Control held in the thumb's DataContext on a Canvas by dragging one edge, chosen by
 * the thumb's own alignments. Top and Left shift the Canvas position and shrink the size by the
 * same amount. Bottom and Right change only Height or Width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CyvaTro.UI.Views.UserControls;
public class ResizeThumb : Thumb
{
    public ResizeThumb() => DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);

    private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
    {
        if (DataContext is Control designerItem)
        {
            double deltaVertical;
            double deltaHorizontal;

            switch (VerticalAlignment)
            {
                case VerticalAlignment.Bottom:
                    // An upward drag shrinks the height, capped at ActualHeight minus MinHeight.
                    // For example, height 100, MinHeight 30 and an upward drag of 90 give a delta
                    // of 70, which leaves a height of 30.
                    deltaVertical = Math.Min(-e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
                    designerItem.Height -= deltaVertical;
                    break;
                case VerticalAlignment.Top:
                    deltaVertical = Math.Min(e.VerticalChange, designerItem.ActualHeight - designerItem.MinHeight);
                    Canvas.SetTop(designerItem, Canvas.GetTop(designerItem) + deltaVertical);
                    designerItem.Height -= deltaVertical;
                    break;
            }

            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    deltaHorizontal = Math.Min(e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
                    Canvas.SetLeft(designerItem, Canvas.GetLeft(designerItem) + deltaHorizontal);
                    designerItem.Width -= deltaHorizontal;
                    break;
                case HorizontalAlignment.Right:
                    deltaHorizontal = Math.Min(-e.HorizontalChange, designerItem.ActualWidth - designerItem.MinWidth);
                    designerItem.Width -= deltaHorizontal;
                    break;
            }
        }
        e.Handled = true;
    }
}
