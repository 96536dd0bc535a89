using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Views.UserControls;

/// <summary>
/// Interaction logic for HandControl.xaml
/// </summary>
public partial class HandControl
{
    #region Constructors

    /// <summary>
    /// Initialize the HandControl instance.
    /// </summary>
    public HandControl()
    {
        // InitializeComponent must come first so the finger and hand Path fields exist before
        // InitializeQuality animates them.
        this.InitializeComponent();

        this.InitializeQuality();
    }

    /// <summary>
    /// The quality properties default to null, and a default value never raises OnQualityChanged,
    /// so every finger is set to the Clear gradient explicitly here.
    /// </summary>
    private void InitializeQuality()
    {
        this.SetFingerQuality(FingerPosition.RightThumb, null);
        this.SetFingerQuality(FingerPosition.RightIndex, null);
        this.SetFingerQuality(FingerPosition.RightMiddle, null);
        this.SetFingerQuality(FingerPosition.RightRing, null);
        this.SetFingerQuality(FingerPosition.RightLittle, null);
        this.SetFingerQuality(FingerPosition.LeftThumb, null);
        this.SetFingerQuality(FingerPosition.LeftIndex, null);
        this.SetFingerQuality(FingerPosition.LeftMiddle, null);
        this.SetFingerQuality(FingerPosition.LeftRing, null);
        this.SetFingerQuality(FingerPosition.LeftLittle, null);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Identifies the <see cref="RightHandSelected"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightHandSelectedProperty = DependencyProperty.Register("RightHandSelected",
            typeof(bool), typeof(HandControl), new PropertyMetadata(OnSelectedHandChanged));

    /// <summary>
    /// Gets or sets whether or not the right hand is selected.
    /// </summary>
    public bool RightHandSelected
    {
        get => (bool)this.GetValue(RightHandSelectedProperty);
        set => this.SetValue(RightHandSelectedProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftHandSelected"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftHandSelectedProperty =
        DependencyProperty.Register("LeftHandSelected",
            typeof(bool), typeof(HandControl), new PropertyMetadata(OnSelectedHandChanged));

    /// <summary>
    /// Gets or sets whether or not the left hand is selected.
    /// </summary>
    public bool LeftHandSelected
    {
        get => (bool)this.GetValue(LeftHandSelectedProperty);
        set => this.SetValue(LeftHandSelectedProperty, value);
    }

    /// <summary>
    /// Shared by both hand properties. The default false never raises it, so each hand keeps its
    /// XAML fill until first set. Selected shows LightGray; otherwise the hand shows Gray.
    /// </summary>
    private static void OnSelectedHandChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is not HandControl control)
            return;

        var isSelected = (bool)e.NewValue;

        var resource = ColorGradients.Gray;

        if (isSelected)
        {
            resource = ColorGradients.LightGray;
        }

        var propertyName = e.Property.Name;

        // The registrations use string literals while this switch uses nameof. Renaming a property
        // without its registered name makes the change fall through silently.
        switch (propertyName)
        {
            case nameof(HandControl.RightHandSelected):
                control.ChangeColor(control.RightHandPath, resource);
                break;
            case nameof(HandControl.LeftHandSelected):
                control.ChangeColor(control.LeftHandPath, resource);
                break;
        }
    }
    /// <summary>
    /// Identifies the <see cref="RightThumbQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightThumbQualityProperty = DependencyProperty.Register("RightThumbQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the right thumb.
    /// </summary>
    public NfiqQualityScore? RightThumbQuality
    {
        get => (NfiqQualityScore?)this.GetValue(RightThumbQualityProperty);
        set => this.SetValue(RightThumbQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="RightIndexQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightIndexQualityProperty = DependencyProperty.Register("RightIndexQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the right index finger.
    /// </summary>
    public NfiqQualityScore? RightIndexQuality
    {
        get => (NfiqQualityScore?)this.GetValue(RightIndexQualityProperty);
        set => this.SetValue(RightIndexQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="RightMiddleQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightMiddleQualityProperty = DependencyProperty.Register("RightMiddleQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the right middle finger.
    /// </summary>
    public NfiqQualityScore? RightMiddleQuality
    {
        get => (NfiqQualityScore?)this.GetValue(RightMiddleQualityProperty);
        set => this.SetValue(RightMiddleQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="RightRingQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightRingQualityProperty = DependencyProperty.Register("RightRingQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the right ring finger.
    /// </summary>
    public NfiqQualityScore? RightRingQuality
    {
        get => (NfiqQualityScore?)this.GetValue(RightRingQualityProperty);
        set => this.SetValue(RightRingQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="RightLittleQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty RightLittleQualityProperty = DependencyProperty.Register("RightLittleQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the right little finger.
    /// </summary>
    public NfiqQualityScore? RightLittleQuality
    {
        get => (NfiqQualityScore?)this.GetValue(RightLittleQualityProperty);
        set => this.SetValue(RightLittleQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftThumbQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftThumbQualityProperty = DependencyProperty.Register("LeftThumbQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the left thumb.
    /// </summary>
    public NfiqQualityScore? LeftThumbQuality
    {
        get => (NfiqQualityScore?)this.GetValue(LeftThumbQualityProperty);
        set => this.SetValue(LeftThumbQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftIndexQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftIndexQualityProperty = DependencyProperty.Register("LeftIndexQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the left index finger.
    /// </summary>
    public NfiqQualityScore? LeftIndexQuality
    {
        get => (NfiqQualityScore?)this.GetValue(LeftIndexQualityProperty);
        set => this.SetValue(LeftIndexQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftMiddleQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftMiddleQualityProperty = DependencyProperty.Register("LeftMiddleQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the left middle finger.
    /// </summary>
    public NfiqQualityScore? LeftMiddleQuality
    {
        get => (NfiqQualityScore?)this.GetValue(LeftMiddleQualityProperty);
        set => this.SetValue(LeftMiddleQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftRingQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftRingQualityProperty = DependencyProperty.Register("LeftRingQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the left ring finger.
    /// </summary>
    public NfiqQualityScore? LeftRingQuality
    {
        get => (NfiqQualityScore?)this.GetValue(LeftRingQualityProperty);
        set => this.SetValue(LeftRingQualityProperty, value);
    }

    /// <summary>
    /// Identifies the <see cref="LeftLittleQuality"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty LeftLittleQualityProperty = DependencyProperty.Register("LeftLittleQuality",
            typeof(NfiqQualityScore?), typeof(HandControl), new PropertyMetadata(OnQualityChanged));

    /// <summary>
    /// Gets or sets the fingerprint quality for the left little finger.
    /// </summary>
    public NfiqQualityScore? LeftLittleQuality
    {
        get => (NfiqQualityScore?)this.GetValue(LeftLittleQualityProperty);
        set => this.SetValue(LeftLittleQualityProperty, value);
    }
    #endregion
    #region Private Methods

    /// <summary>
    /// Shared by all ten quality properties; setting one back to null repaints that finger Clear.
    /// </summary>
    private static void OnQualityChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is not HandControl control)
            return;

        // The boxed value is either null or an NfiqQualityScore, as registered, so the nullable
        // cast cannot fail.
        var quality = (NfiqQualityScore?)e.NewValue;

        var propertyName = e.Property.Name;

        // The same literal-versus-nameof rule as in OnSelectedHandChanged applies to these ten
        // cases.
        switch (propertyName)
        {
            case nameof(HandControl.RightThumbQuality):
                control.SetFingerQuality(FingerPosition.RightThumb, quality);
                break;
            case nameof(HandControl.RightIndexQuality):
                control.SetFingerQuality(FingerPosition.RightIndex, quality);
                break;
            case nameof(HandControl.RightMiddleQuality):
                control.SetFingerQuality(FingerPosition.RightMiddle, quality);
                break;
            case nameof(HandControl.RightRingQuality):
                control.SetFingerQuality(FingerPosition.RightRing, quality);
                break;
            case nameof(HandControl.RightLittleQuality):
                control.SetFingerQuality(FingerPosition.RightLittle, quality);
                break;
            case nameof(HandControl.LeftThumbQuality):
                control.SetFingerQuality(FingerPosition.LeftThumb, quality);
                break;
            case nameof(HandControl.LeftIndexQuality):
                control.SetFingerQuality(FingerPosition.LeftIndex, quality);
                break;
            case nameof(HandControl.LeftMiddleQuality):
                control.SetFingerQuality(FingerPosition.LeftMiddle, quality);
                break;
            case nameof(HandControl.LeftRingQuality):
                control.SetFingerQuality(FingerPosition.LeftRing, quality);
                break;
            case nameof(HandControl.LeftLittleQuality):
                control.SetFingerQuality(FingerPosition.LeftLittle, quality);
                break;
        }
    }

    /// <summary>
    /// Sets the quality of the specified <see cref="FingerPosition"/>.
    /// </summary>
    /// <param name="fingerPosition">The current fingerprint <see cref="FingerPosition"/>.</param>
    /// <param name="quality">The quality measurment.</param>
    public void SetFingerQuality(FingerPosition fingerPosition, NfiqQualityScore? quality)
    {
        // Called directly, this repaints without changing the matching Quality property. A later
        // set of that property to the value it already holds then raises nothing and will not
        // repaint.
        var path = this.GetPath(fingerPosition);
        var resource = this.GetResource(quality);
        this.ChangeColor(path, resource);
    }

    /// <summary>
    /// Non-finger positions, such as Unknown, give null.
    /// </summary>
    private Path? GetPath(FingerPosition fingerPosition)
    {
        return fingerPosition switch
        {
            FingerPosition.RightThumb => this.RightThumbPath,
            FingerPosition.RightIndex => this.RightIndexPath,
            FingerPosition.RightMiddle => this.RightMiddlePath,
            FingerPosition.RightRing => this.RightRingPath,
            FingerPosition.RightLittle => this.RightLittlePath,
            FingerPosition.LeftThumb => this.LeftThumbPath,
            FingerPosition.LeftIndex => this.LeftIndexPath,
            FingerPosition.LeftMiddle => this.LeftMiddlePath,
            FingerPosition.LeftRing => this.LeftRingPath,
            FingerPosition.LeftLittle => this.LeftLittlePath,
            _ => null,
        };
    }

    /// <summary>
    /// Five scores map to gradients, from Excellent to Blue through Poor to Red; null and any other
    /// value map to Clear.
    /// </summary>
    private string GetResource(NfiqQualityScore? quality)
    {
        return quality switch
        {
            NfiqQualityScore.Excellent => ColorGradients.Blue,
            NfiqQualityScore.Good => ColorGradients.Green,
            NfiqQualityScore.Average => ColorGradients.YellowGreen,
            NfiqQualityScore.Fair => ColorGradients.Yellow,
            NfiqQualityScore.Poor => ColorGradients.Red,
            _ => ColorGradients.Clear,
        };
    }

    /// <summary>
    /// The resource must be a LinearGradientBrush with at least two stops. FindResource throws for
    /// a missing key, and a resource of another type becomes null and fails at the brush!
    /// dereference. The path's Fill must also be a LinearGradientBrush with two or more stops.
    /// </summary>
    private void ChangeColor(Path? path, string resource)
    {
        var brush = this.FindResource(resource) as LinearGradientBrush;

        // A fresh storyboard is created on each call. Begin's default hand-off replaces any
        // animation still running on these stops, and the end colour is held once the 100 ms run
        // finishes.
        Storyboard story = new();
        // Only stops 0 and 1 are animated; any later stops keep their colour.
        story.Children.Add(GetColorAnimation(path, brush, 0));
        story.Children.Add(GetColorAnimation(path, brush, 1));

        story.Begin();
    }

    private static ColorAnimation GetColorAnimation(Path? path, LinearGradientBrush? brush, int stop)
    {
        // Duration is TimeSpan(days, hours, minutes, seconds, milliseconds), so 100 ms.
        var animation = new ColorAnimation
        {
            To = brush!.GradientStops[stop].Color,
            Duration = new TimeSpan(0, 0, 0, 0, 100),
        };
        // Targets the Path object itself through Storyboard.Target, so no name scope lookup is
        // needed.
        animation.SetValue(Storyboard.TargetProperty, path);
        // For stop 0 the path is
        // "(Path.Fill).(LinearGradientBrush.GradientStops)[0].(GradientStop.Color)".
        animation.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(Path.Fill).(LinearGradientBrush.GradientStops)[" + stop + "].(GradientStop.Color)"));
        return animation;
    }
    #endregion
}
