/*
 * Colours ten finger shapes, the Path elements created by the XAML, with gradient brushes looked
 * up as resources by key, and raises FingerClicked when a finger is clicked. Each finger has an
 * annotation string property and a colour-key property. Setting a colour property runs
 * OnColorChanged, which works out the finger from the property's name. SetFingerColor then starts
 * a short animation of that finger's two fill gradient stops toward the colours of the named
 * brush. The constructor resets every finger to ColorGradients.Clear. A MoveToMiddle attached
 * property binds an element's Margin to its own size through CenterConverter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Converters;
using Color = System.Windows.Media.Color;

namespace CyvaTro.Fingerprint.Views.UserControls;

/// <summary>
///     Interaction logic for AnnotationControl.xaml
/// </summary>
public partial class AnnotationControl
{
    #region Finger props

    /// <summary>
    /// Annotation properties are registered with no change callback, so this code-behind does not
    /// react when they change; only the colour properties carry OnColorChanged.
    /// </summary>
    public static readonly DependencyProperty RightThumbAnnotationProperty =
        DependencyProperty.Register(nameof(RightThumbAnnotation), typeof(string),
            typeof(AnnotationControl));

    /// <summary>
    /// Every colour property must be named as a FingerPosition member plus "Color", because
    /// OnColorChanged strips "Color" from the registered name to find the finger: "RightThumbColor"
    /// becomes "RightThumb". The default is null, so the callback does not run until a value is
    /// set.
    /// </summary>
    public static readonly DependencyProperty RightThumbColorProperty =
        DependencyProperty.Register(nameof(RightThumbColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty RightIndexAnnotationProperty =
        DependencyProperty.Register(nameof(RightIndexAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty RightIndexColorProperty =
        DependencyProperty.Register(nameof(RightIndexColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty RightMiddleAnnotationProperty =
        DependencyProperty.Register(nameof(RightMiddleAnnotation), typeof(string),
            typeof(AnnotationControl));

    public static readonly DependencyProperty RightMiddleColorProperty =
        DependencyProperty.Register(nameof(RightMiddleColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty RightRingAnnotationProperty =
        DependencyProperty.Register(nameof(RightRingAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty RightRingColorProperty =
        DependencyProperty.Register(nameof(RightRingColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty RightLittleAnnotationProperty =
        DependencyProperty.Register(nameof(RightLittleAnnotation), typeof(string),
            typeof(AnnotationControl));

    public static readonly DependencyProperty RightLittleColorProperty =
        DependencyProperty.Register(nameof(RightLittleColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty LeftThumbAnnotationProperty =
        DependencyProperty.Register(nameof(LeftThumbAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty LeftThumbColorProperty =
        DependencyProperty.Register(nameof(LeftThumbColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty LeftIndexAnnotationProperty =
        DependencyProperty.Register(nameof(LeftIndexAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty LeftIndexColorProperty =
        DependencyProperty.Register(nameof(LeftIndexColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty LeftMiddleAnnotationProperty =
        DependencyProperty.Register(nameof(LeftMiddleAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty LeftMiddleColorProperty =
        DependencyProperty.Register(nameof(LeftMiddleColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty LeftRingAnnotationProperty =
        DependencyProperty.Register(nameof(LeftRingAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty LeftRingColorProperty =
        DependencyProperty.Register(nameof(LeftRingColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    public static readonly DependencyProperty LeftLittleAnnotationProperty =
        DependencyProperty.Register(nameof(LeftLittleAnnotation), typeof(string), typeof(AnnotationControl));

    public static readonly DependencyProperty LeftLittleColorProperty =
        DependencyProperty.Register(nameof(LeftLittleColor), typeof(string), typeof(AnnotationControl),
            new PropertyMetadata(null, OnColorChanged));

    #endregion
    #region Properties

    /// <summary>
    /// These wrappers only forward to GetValue and SetValue; WPF bindings and styles set the
    /// dependency property directly and skip the wrapper, so any reaction to a change belongs in a
    /// registered callback rather than in a setter.
    /// </summary>
    public string RightThumbAnnotation
    {
        get => (string)GetValue(RightThumbAnnotationProperty);
        set => SetValue(RightThumbAnnotationProperty, value);
    }

    public string RightThumbColor
    {
        get => (string)GetValue(RightThumbColorProperty);
        set => SetValue(RightThumbColorProperty, value);
    }

    public string RightIndexAnnotation
    {
        get => (string)GetValue(RightIndexAnnotationProperty);
        set => SetValue(RightIndexAnnotationProperty, value);
    }

    public string RightIndexColor
    {
        get => (string)GetValue(RightIndexColorProperty);
        set => SetValue(RightIndexColorProperty, value);
    }

    public string RightMiddleAnnotation
    {
        get => (string)GetValue(RightMiddleAnnotationProperty);
        set => SetValue(RightMiddleAnnotationProperty, value);
    }

    public string RightMiddleColor
    {
        get => (string)GetValue(RightMiddleColorProperty);
        set => SetValue(RightMiddleColorProperty, value);
    }

    public string RightRingAnnotation
    {
        get => (string)GetValue(RightRingAnnotationProperty);
        set => SetValue(RightRingAnnotationProperty, value);
    }

    public string RightRingColor
    {
        get => (string)GetValue(RightRingColorProperty);
        set => SetValue(RightRingColorProperty, value);
    }

    public string RightLittleAnnotation
    {
        get => (string)GetValue(RightLittleAnnotationProperty);
        set => SetValue(RightLittleAnnotationProperty, value);
    }

    public string RightLittleColor
    {
        get => (string)GetValue(RightLittleColorProperty);
        set => SetValue(RightLittleColorProperty, value);
    }

    public string LeftThumbAnnotation
    {
        get => (string)GetValue(LeftThumbAnnotationProperty);
        set => SetValue(LeftThumbAnnotationProperty, value);
    }

    public string LeftThumbColor
    {
        get => (string)GetValue(LeftThumbColorProperty);
        set => SetValue(LeftThumbColorProperty, value);
    }

    public string LeftIndexAnnotation
    {
        get => (string)GetValue(LeftIndexAnnotationProperty);
        set => SetValue(LeftIndexAnnotationProperty, value);
    }

    public string LeftIndexColor
    {
        get => (string)GetValue(LeftIndexColorProperty);
        set => SetValue(LeftIndexColorProperty, value);
    }

    public string LeftMiddleAnnotation
    {
        get => (string)GetValue(LeftMiddleAnnotationProperty);
        set => SetValue(LeftMiddleAnnotationProperty, value);
    }

    public string LeftMiddleColor
    {
        get => (string)GetValue(LeftMiddleColorProperty);
        set => SetValue(LeftMiddleColorProperty, value);
    }

    public string LeftRingAnnotation
    {
        get => (string)GetValue(LeftRingAnnotationProperty);
        set => SetValue(LeftRingAnnotationProperty, value);
    }

    public string LeftRingColor
    {
        get => (string)GetValue(LeftRingColorProperty);
        set => SetValue(LeftRingColorProperty, value);
    }

    public string LeftLittleAnnotation
    {
        get => (string)GetValue(LeftLittleAnnotationProperty);
        set => SetValue(LeftLittleAnnotationProperty, value);
    }

    public string LeftLittleColor
    {
        get => (string)GetValue(LeftLittleColorProperty);
        set => SetValue(LeftLittleColorProperty, value);
    }

    #endregion

    public AnnotationControl()
    {
        // InitializeComponent has to run first, because it creates the named finger Paths and
        // loads the resources that InitializeAnnotation looks up by key.
        InitializeComponent();
        InitializeAnnotation();
    }

    /// <summary>
    /// Calls SetFingerColor directly instead of assigning the colour properties, so those
    /// properties stay null. Setting one to null later raises no change, but setting a key and then
    /// null again animates back to Clear.
    /// </summary>
    private void InitializeAnnotation()
    {
        SetFingerColor(FingerPosition.RightThumb, ColorGradients.Clear);
        SetFingerColor(FingerPosition.RightIndex, ColorGradients.Clear);
        SetFingerColor(FingerPosition.RightMiddle, ColorGradients.Clear);
        SetFingerColor(FingerPosition.RightRing, ColorGradients.Clear);
        SetFingerColor(FingerPosition.RightLittle, ColorGradients.Clear);
        SetFingerColor(FingerPosition.LeftThumb, ColorGradients.Clear);
        SetFingerColor(FingerPosition.LeftIndex, ColorGradients.Clear);
        SetFingerColor(FingerPosition.LeftMiddle, ColorGradients.Clear);
        SetFingerColor(FingerPosition.LeftRing, ColorGradients.Clear);
        SetFingerColor(FingerPosition.LeftLittle, ColorGradients.Clear);
    }

    /// <summary>
    /// Shared callback for all ten colour properties: it maps the changed property to a finger by
    /// name and forwards the new key to SetFingerColor.
    /// </summary>
    private static void OnColorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
        if (source is not AnnotationControl control) return;

        // Enum.TryParse is case-sensitive here, so the stripped name must match a FingerPosition
        // member exactly; any other name makes it return false and the change is ignored.
        var parse = Enum.TryParse(e.Property.Name.Replace("Color", string.Empty),
            out FingerPosition fingerPosition);

        if (!parse) return;

        // A null or non-string value falls back to the Clear key, so clearing a colour property
        // resets that finger instead of leaving its previous colour.
        var newValue = e.NewValue as string ?? ColorGradients.Clear;
        control.SetFingerColor(fingerPosition, newValue);
    }

    #region AttachedProperty

    /// <summary>
    /// Attached property with a default of false; its callback acts only when the value becomes
    /// true.
    /// </summary>
    public static readonly DependencyProperty MoveToMiddleProperty =
        DependencyProperty.RegisterAttached("MoveToMiddle", typeof(bool), typeof(AnnotationControl),
            new PropertyMetadata(false, MoveToMiddleChanged));

    public static void SetMoveToMiddle(UIElement element, bool value)
    {
        element.SetValue(MoveToMiddleProperty, value);
    }

    public static bool GetMoveToMiddle(UIElement element)
    {
        return (bool)element.GetValue(MoveToMiddleProperty);
    }

    private static void MoveToMiddleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // Setting the value back to false, or on an element that is not a FrameworkElement,
        // returns early, and a Margin binding set earlier stays in place.
        if (sender is not FrameworkElement textBlock || e.NewValue is not bool result || !result) return;

        // The converter receives the element's ActualWidth then ActualHeight, in that order, and
        // is re-evaluated whenever either changes, so the Margin follows the element's measured
        // size.
        var multi = new MultiBinding { Converter = new CenterConverter() };

        multi.Bindings.Add(new Binding("ActualWidth") { Source = textBlock });
        multi.Bindings.Add(new Binding("ActualHeight") { Source = textBlock });
        textBlock.SetBinding(MarginProperty, multi);
    }

    #endregion

    /// <summary>
    /// Public so callers can colour a finger without using the colour properties; a colour applied
    /// this way is not reflected in those properties.
    /// </summary>
    public void SetFingerColor(FingerPosition fingerPosition, string color)
    {
        // GetPath yields null for any FingerPosition value outside the ten listed fingers.
        var path = GetPath(fingerPosition);
        ChangeColor(path, color);
    }

    /// <summary>
    /// Maps each finger to its Path element named in the XAML.
    /// </summary>
    private Path? GetPath(FingerPosition fingerPosition)
    {
        return fingerPosition switch
        {
            FingerPosition.RightThumb => RightThumbPath,
            FingerPosition.RightIndex => RightIndexPath,
            FingerPosition.RightMiddle => RightMiddlePath,
            FingerPosition.RightRing => RightRingPath,
            FingerPosition.RightLittle => RightLittlePath,
            FingerPosition.LeftThumb => LeftThumbPath,
            FingerPosition.LeftIndex => LeftIndexPath,
            FingerPosition.LeftMiddle => LeftMiddlePath,
            FingerPosition.LeftRing => LeftRingPath,
            FingerPosition.LeftLittle => LeftLittlePath,
            _ => null
        };
    }

    /// <summary>
    /// The colour argument is a resource key, not a colour value. FindResource throws if no
    /// resource has that key, and the as-cast gives null when the resource is not a
    /// LinearGradientBrush. Only stops 0 and 1 of the brush are used, so the brush needs at least
    /// two gradient stops.
    /// </summary>
    private void ChangeColor(Path path, string color)
    {
        var brush = FindResource(color) as LinearGradientBrush;

        //Color animation
        var storyboard = new Storyboard();

        // One animation per gradient stop, both in a single storyboard so the two stops change
        // together.
        storyboard.Children.Add(GetColorAnimation(path, brush, 0));
        storyboard.Children.Add(GetColorAnimation(path, brush, 1));

        storyboard.Begin();
    }

    /// <summary>
    /// Builds a 100 ms animation of one gradient stop of the Path's fill. From is not set, so the
    /// animation starts at the stop's current colour and ends at the colour of the same stop index
    /// in the given brush.
    /// </summary>
    private static ColorAnimation GetColorAnimation(Path path, LinearGradientBrush brush, int stop)
    {
        var colorAnimation = new ColorAnimation
        {
            To = brush!.GradientStops[stop].Color,
            Duration = new TimeSpan(0, 0, 0, 0, 100)
        };

        // Storyboard.TargetProperty identifies the attached Target property, so this points the
        // animation at the Path object itself.
        colorAnimation.SetValue(Storyboard.TargetProperty, path);

        // For stop 1 the path reads
        // "(Path.Fill).(LinearGradientBrush.GradientStops)[1].(GradientStop.Color)". The Path's
        // current Fill must therefore already be a LinearGradientBrush with at least that many
        // stops, or the storyboard cannot resolve the target.
        var pPath = new PropertyPath(
            "(Path.Fill).(LinearGradientBrush.GradientStops)[" + stop + "].(GradientStop.Color)");

        // Storyboard.TargetPropertyProperty identifies the attached TargetProperty, which holds
        // the property path built above.
        colorAnimation.SetValue(Storyboard.TargetPropertyProperty, pPath);

        return colorAnimation;
    }

    /// <summary>
    /// Mouse-button handlers for the ten fingers, attached by the XAML. Each ignores its sender and
    /// arguments and forwards a fixed finger to OnFingerClicked.
    /// </summary>
    private void RightThumb_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.RightThumb);
    }

    private void RightIndex_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.RightIndex);
    }

    private void RightMiddle_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.RightMiddle);
    }

    private void RightRing_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.RightRing);
    }

    private void RightLittle_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.RightLittle);
    }

    private void LeftThumb_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.LeftThumb);
    }

    private void LeftIndex_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.LeftIndex);
    }

    private void LeftMiddle_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.LeftMiddle);
    }

    private void LeftRing_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.LeftRing);
    }

    private void LeftLittle_Click(object sender, MouseButtonEventArgs e)
    {
        OnFingerClicked(FingerPosition.LeftLittle);
    }

    /// <summary>
    /// Raised only from OnFingerClicked, once per handled click, with the clicked finger in the
    /// event arguments.
    /// </summary>
    public event EventHandler<FingerPositionEventArgs> FingerClicked;

    /// <summary>
    /// A null position returns without raising the event, and the null-conditional call skips
    /// raising it when no handler is attached. The method is virtual, so a derived control can
    /// change or suppress the notification.
    /// </summary>
    protected virtual void OnFingerClicked(FingerPosition? position)
    {
        if (position is null) return;

        FingerClicked?.Invoke(this, new FingerPositionEventArgs(position.Value));
    }
}
