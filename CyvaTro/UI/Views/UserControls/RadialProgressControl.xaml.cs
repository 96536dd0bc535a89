/*
 * Declares the settings of a circular progress indicator as dependency properties so that markup
 * and styles can set or bind them. The settings are: indeterminate mode, outer size, start angle,
 * progress percentage, stroke thickness and stroke brush. The class holds only these values and
 * contains no drawing code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyvaTro.UI.Views.UserControls;

public class RadialProgressControl : UserControl
{
    #region Public Properties

    /// <summary>
    /// Indeterminate is the default, so a determinate display requires setting IsIndeterminate to
    /// false.
    /// </summary>
    public static readonly DependencyProperty IsIndeterminateProperty =
        DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(RadialProgressControl), new PropertyMetadata(true));

    public bool IsIndeterminate
    {
        get => (bool)GetValue(IsIndeterminateProperty);
        set => SetValue(IsIndeterminateProperty, value);
    }

    public static readonly DependencyProperty RadiusProperty =
        DependencyProperty.Register("Radius", typeof(double), typeof(RadialProgressControl), new PropertyMetadata(20.0d));

    /// <summary>
    /// Radius/Diameter of the Outer Ellipse.
    /// </summary>
    public double Radius
    {
        get => (double)GetValue(RadiusProperty);
        set => SetValue(RadiusProperty, value);
    }

    public static readonly DependencyProperty StartAngleProperty =
        DependencyProperty.Register("StartAngle", typeof(double), typeof(RadialProgressControl), new PropertyMetadata(0.0d));

    public double StartAngle
    {
        get => (double)GetValue(StartAngleProperty);
        set => SetValue(StartAngleProperty, value);
    }

    /// <summary>
    /// No coercion or validation is registered, so values outside 0 to 100 are stored as given.
    /// </summary>
    public static readonly DependencyProperty ProgressPercentageProperty =
        DependencyProperty.Register("ProgressPercentage", typeof(double), typeof(RadialProgressControl), new PropertyMetadata(0.0d));

    /// <summary>
    /// Progress percentage to be shown in the control.
    /// </summary>
    public double ProgressPercentage
    {
        get => (double)GetValue(ProgressPercentageProperty);
        set => SetValue(ProgressPercentageProperty, value);
    }

    public static readonly DependencyProperty StrokeThicknessProperty =
        DependencyProperty.Register("StrokeThickness", typeof(double), typeof(RadialProgressControl), new PropertyMetadata(4.0d));

    /// <summary>
    /// Thickness of progress ellipse
    /// </summary>
    public double StrokeThickness
    {
        get => (double)GetValue(StrokeThicknessProperty);
        set => SetValue(StrokeThicknessProperty, value);
    }

    /// <summary>
    /// The default brush is a single object created at registration. It is returned to every
    /// instance that does not set Stroke.
    /// </summary>
    public static readonly DependencyProperty StrokeProperty =
        DependencyProperty.Register("Stroke", typeof(SolidColorBrush), typeof(RadialProgressControl),
        new PropertyMetadata(new SolidColorBrush(Color.FromRgb(141, 198, 63))));

    /// <summary>
    /// Color of progress ellipse
    /// </summary>
    public SolidColorBrush Stroke
    {
        get => (SolidColorBrush)GetValue(StrokeProperty);
        set => SetValue(StrokeProperty, value);
    }

    #endregion Public Properties
}
