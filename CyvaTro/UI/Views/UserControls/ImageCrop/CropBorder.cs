/*
 * Builds a crop frame in code: a border that is blue while the bound item is selected and red
 * otherwise, an invisible move grip filling it, eight resize grips on its corners and edge
 * midpoints, and a rotate grip above it. Rotation turns the whole control about its centre, and
 * left-button presses and releases are announced on the default messenger.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.UI.Messages;
using Brushes = System.Windows.Media.Brushes;

namespace CyvaTro.UI.Views.UserControls.ImageCrop;

/// <summary>
/// One crop region on the <see cref="ImageCropControl"/> canvas: a frame to move, eight grips to resize and one to rotate.
/// Its DataContext is the <see cref="ImageCropItem"/>.
/// </summary>
public class CropBorder : ContentControl
{
    /// <summary>
    /// One message of each kind is reused for every send, with only its Key changed, so a receiver
    /// must read the key during the send rather than keep the message.
    /// </summary>
    private static readonly CropBorderMouseDownMessage MouseDownMessage = new();
    private static readonly CropBorderMouseUpMessage MouseUpMessage = new();

    public static readonly DependencyProperty RotationProperty =
        DependencyProperty.Register(nameof(Rotation), typeof(double), typeof(CropBorder),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRotationChanged));

    public CropBorder()
    {
        RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
        RenderTransform = new RotateTransform();
        var grid = new Grid();
        var frame = new Border { BorderThickness = new Thickness(2), BorderBrush = Brushes.Red };
        // The binding overrides the local red brush; the converter gives blue for a true
        // IsSelected and red for anything else.
        frame.SetBinding(Border.BorderBrushProperty, new Binding(nameof(ImageCropItem.IsSelected))
        {
            Converter = new SelectedBrushConverter()
        });
        grid.Children.Add(frame);
        // Opacity 0 hides the grip but keeps it hit-testable. Because it is added before the other
        // grips, it lies under them, so presses on a grip reach that grip.
        grid.Children.Add(new MoveGrip { Opacity = 0, Cursor = Cursors.SizeAll });
        foreach (var alignment in new[]
                 {
                     ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight,
                     ContentAlignment.MiddleLeft, ContentAlignment.MiddleRight,
                     ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight
                 })
        {
            // Placement follows the alignment's name: BottomCenter ends with neither Left nor
            // Right, so it is centred, and it starts with Bottom, so it sits at the bottom edge.
            var name = alignment.ToString();
            grid.Children.Add(new ResizeGrip
            {
                Alignment = alignment,
                Width = 8,
                Height = 8,
                Cursor = Cursors.Cross,
                HorizontalAlignment = name.EndsWith("Left") ? HorizontalAlignment.Left : name.EndsWith("Right") ? HorizontalAlignment.Right : HorizontalAlignment.Center,
                VerticalAlignment = name.StartsWith("Top") ? VerticalAlignment.Top : name.StartsWith("Bottom") ? VerticalAlignment.Bottom : VerticalAlignment.Center
            });
        }
        grid.Children.Add(new RotateGrip
        {
            Width = 10,
            Height = 10,
            Margin = new Thickness(0, -20, 0, 0),
            Cursor = Cursors.Hand,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Top
        });
        Content = grid;
    }

    public double Rotation
    {
        get => (double)GetValue(RotationProperty);
        set => SetValue(RotationProperty, value);
    }

    /// <summary>
    /// Assumes RenderTransform is still the RotateTransform set in the constructor; if it has been
    /// replaced, this cast throws.
    /// </summary>
    private static void OnRotationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((RotateTransform)((CropBorder)d).RenderTransform).Angle = (double)e.NewValue;
    }

    /// <summary>
    /// Preview events tunnel, so this runs before a grip sees the press.
    /// </summary>
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonDown(e);
        if (DataContext is ImageCropItem item)
        {
            MouseDownMessage.Key = item.Key;
            WeakReferenceMessenger.Default.Send(MouseDownMessage);
        }
    }

    protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonUp(e);
        if (DataContext is ImageCropItem item)
        {
            MouseUpMessage.Key = item.Key;
            WeakReferenceMessenger.Default.Send(MouseUpMessage);
        }
    }

    private sealed class SelectedBrushConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            value is true ? Brushes.DodgerBlue : Brushes.Red;

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            DependencyProperty.UnsetValue;
    }
}
