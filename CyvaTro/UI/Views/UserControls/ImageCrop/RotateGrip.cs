/*
 * A Thumb that turns pointer drags into rotation messages for a crop border. Mouse-down records
 * the border's center and the pointer's position on the canvas. Each drag step measures the angle
 * swept around that center since the previous step and sends it through the default weak-reference
 * messenger, tagged with the item's key. A drag step relies on mouse-down having set the center
 * and starting point first.
 */
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.UI.Helpers;
using CyvaTro.UI.Messages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CyvaTro.UI.Views.UserControls.ImageCrop;

public class RotateGrip : Thumb
{
    /// <summary>
    /// A single instance, shared by every grip, is reused for each send, so receivers should read
    /// Key and Rotation during the send rather than keep the object.
    /// </summary>
    private static readonly CropBorderRotatedMessage _rotatedMessage = new();

    private Point _startPosition;
    private Point _currentPosition;
    private Point _parentCenter;

    public RotateGrip()
    {
        PreviewMouseDown += RotateGrip_PreviewMouseDown;
        PreviewMouseUp += RotateGrip_PreviewMouseUp;
        DragDelta += RotateGrip_DragDelta;
    }

    private void RotateGrip_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is RotateGrip thumb)
        {
            var cropBorder = thumb.FindAncestor<CropBorder>() ?? null;
            if (cropBorder != null)
            {
                var canvas = cropBorder.FindAncestor<Canvas>();
            }
        }
    }

    private void RotateGrip_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is RotateGrip thumb)
        {
            var cropBorder = thumb.FindAncestor<CropBorder>() ?? null;
            if (cropBorder != null)
            {
                var canvas = cropBorder.FindAncestor<Canvas>();
                if(canvas != null)
                {
                    // The pivot is captured once per press, so it stays fixed for the whole drag
                    // even if the border moves.
                    _parentCenter = cropBorder.GetCenter();
                    _startPosition = e.GetPosition(canvas);
                    // Seeding the previous point with the press point makes the first drag step
                    // measure from where the press happened.
                    _currentPosition = _startPosition;
                }
            }
        }
    }

    private void RotateGrip_DragDelta(object sender, DragDeltaEventArgs e)
    {
        // Only an ImageCropItem supplies the Key that names which crop to rotate, so other data
        // contexts send nothing.
        if(DataContext is ImageCropItem item)
        {
            if (sender is RotateGrip thumb)
            {
                var canvas = thumb.FindAncestor<Canvas>();
                if (canvas != null)
                {
                    // Send off the message.
                    _rotatedMessage.Key = item.Key;

                    // Calculate the angle from the previous position
                    var startAngle = Math.Atan2(_currentPosition.X - _parentCenter.X, _currentPosition.Y - _parentCenter.Y) * (180.0 / Math.PI);
                    // The pointer is read directly because DragDelta reports offsets from the drag
                    // start, not an absolute point on the canvas.
                    _currentPosition = Mouse.GetPosition(canvas);
                    // Atan2 takes (dx, dy), measuring from the +Y axis. For example, with the
                    // center at (0,0) and the pointer moving from (0,10) to (10,0), the angles are
                    // 0° and 90°, so the rotation sent is 0 − 90 = −90.
                    var currentAngle = Math.Atan2(_currentPosition.X - _parentCenter.X, _currentPosition.Y - _parentCenter.Y) * (180.0 / Math.PI);

                    _rotatedMessage.Rotation = startAngle - currentAngle;
                    _ = WeakReferenceMessenger.Default.Send(_rotatedMessage);
                }
            }
        }

        // The event is marked handled even when no message was sent, so it stops bubbling to
        // ancestors.
        e.Handled = true;
    }
}
