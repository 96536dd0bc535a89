/*
 * Shows the grid's children one at a time as a timed slideshow. On load every child is made
 * transparent except the one at the current index, and a dispatcher timer is started. Each tick
 * moves the index to the next child, wrapping back to the first, and runs a storyboard that fades
 * the old child out and then fades the new one in. Setting the cycle length through its property
 * rebuilds the timer, and unloading stops it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>
/// Elements written inside the tag in XAML go into the grid's Children, so they become the slides.
/// </summary>
[ContentProperty(nameof(Children))]
public class CarouselControl : Grid
{
    public enum TransitionDirections
    {
        Back,
        Next
    }

    public enum TransitionTypes
    {
        Fade,
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Seconds between slide changes, used as the timer interval; defaults to 3.0.
    /// </summary>
    public static readonly DependencyProperty CycleDurationProperty =
        DependencyProperty.Register(nameof(CycleDuration),
            typeof(double),
            typeof(CarouselControl), new PropertyMetadata(3.0));

    /// <summary>
    /// Seconds the incoming slide takes to fade from 0 to 1 opacity; defaults to 0.75.
    /// </summary>
    public static readonly DependencyProperty EnterDurationProperty =
        DependencyProperty.Register(nameof(EnterDuration),
            typeof(double),
            typeof(CarouselControl), new PropertyMetadata(0.75));

    /// <summary>
    /// Seconds the outgoing slide takes to fade from 1 to 0 opacity; defaults to 0.75.
    /// </summary>
    public static readonly DependencyProperty ExitDurationProperty =
        DependencyProperty.Register(nameof(ExitDuration),
            typeof(double),
            typeof(CarouselControl), new PropertyMetadata(0.75));

    public static readonly DependencyProperty TransitionTypeProperty =
        DependencyProperty.Register(nameof(TransitionType),
            typeof(TransitionTypes),
            typeof(CarouselControl),
            new PropertyMetadata(TransitionTypes.Fade));

    public static readonly DependencyProperty TransitionDirectionProperty =
        DependencyProperty.Register(nameof(TransitionDirection),
            typeof(TransitionDirections),
            typeof(CarouselControl), new PropertyMetadata(TransitionDirections.Next));
    /// <summary>
    /// Index into Children of the slide currently shown; it only moves forward, modulo the child
    /// count.
    /// </summary>
    private int _current;
    private DispatcherTimer _timer;

    public CarouselControl()
    {
        // Makes implicit style lookup use this type as the key rather than Grid.
        DefaultStyleKey = typeof(CarouselControl);

        Loaded += CarouselControl_Loaded;
        Unloaded += CarouselControl_Unloaded;
    }

    public double CycleDuration
    {
        get => (double)GetValue(CycleDurationProperty);
        // The timer is rebuilt here so a new length takes effect at once. This only happens for
        // assignments made through this wrapper; a value applied with SetValue, as bindings and
        // styles do, changes the property without restarting the timer.
        set
        {
            SetValue(CycleDurationProperty, value);
            InitializeTimer();
        }
    }

    public double EnterDuration
    {
        get => (double)GetValue(EnterDurationProperty);
        set => SetValue(EnterDurationProperty, value);
    }

    public double ExitDuration
    {
        get => (double)GetValue(ExitDurationProperty);
        set => SetValue(ExitDurationProperty, value);
    }

    public TransitionTypes TransitionType
    {
        get => (TransitionTypes)GetValue(TransitionTypeProperty);
        set => SetValue(TransitionTypeProperty, value);
    }

    public TransitionDirections TransitionDirection
    {
        get => (TransitionDirections)GetValue(TransitionDirectionProperty);
        set => SetValue(TransitionDirectionProperty, value);
    }

    /// <summary>
    /// Indexing Children[_current] requires at least one child to be present when the control
    /// loads.
    /// </summary>
    private void CarouselControl_Loaded(object sender, RoutedEventArgs e)
    {
        foreach (UIElement child in Children)
            child.Opacity = 0.0;

        Children[_current].Opacity = 1.0;

        InitializeTimer();
    }

    /// <summary>
    /// Stops the timer so ticks stop starting animations, and removes both handlers; any exception
    /// raised here is swallowed.
    /// </summary>
    private void CarouselControl_Unloaded(object sender, RoutedEventArgs e)
    {
        try
        {
            _timer.Stop();
            Loaded -= CarouselControl_Loaded;
            Unloaded -= CarouselControl_Unloaded;
        }
        catch
        {
        }
    }

    private void InitializeTimer()
    {
        // The previous timer is stopped before it is replaced, otherwise it would keep ticking and
        // slides would advance on both schedules.
        _timer?.Stop();
        _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(CycleDuration) };
        _timer.Tick += Timer_Tick;
        _timer.Start();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        IterateCurrent();
    }


    private void IterateCurrent()
    {
        var storyboard = new Storyboard();

        var oldIndex = _current;
        // With 3 children and _current at 2, (2 + 1) % 3 gives 0, so the show wraps to the first
        // slide.
        _current = ( _current + 1 ) % Children.Count;

        var exitAnimation = GetExitAnimation();
        Storyboard.SetTarget(exitAnimation, Children[oldIndex]);
        Storyboard.SetTargetProperty(exitAnimation, new PropertyPath(OpacityProperty));

        var enterAnimation = GetEnterAnimation();
        Storyboard.SetTarget(enterAnimation, Children[_current]);
        Storyboard.SetTargetProperty(enterAnimation, new PropertyPath(OpacityProperty));
        // The enter fade starts when the exit fade ends: with the defaults the old slide fades out
        // over 0 to 0.75 s and the new one fades in over 0.75 to 1.5 s.
        enterAnimation.BeginTime = exitAnimation.Duration.TimeSpan;

        storyboard.Children.Add(exitAnimation);
        storyboard.Children.Add(enterAnimation);

        storyboard.Begin();
    }

    private AnimationTimeline GetEnterAnimation()
    {
        return new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromSeconds(EnterDuration)));
    }

    private AnimationTimeline GetExitAnimation()
    {
        return new DoubleAnimation(1.0, 0.0, new Duration(TimeSpan.FromSeconds(ExitDuration)));
    }
}
