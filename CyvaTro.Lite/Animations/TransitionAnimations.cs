using CyvaTro.Lite.Animations;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CyvaTro.Lite.Animations;

/// <summary>Built-in slide and fade transition animations for workflow steps.</summary>
public static class TransitionAnimations
{
    /// <summary>
    /// Slide distance used only when no presenter is given. Otherwise the presenter's current
    /// ActualWidth is used, which is 0 before its first layout pass, so the slide would not move
    /// visibly.
    /// </summary>
    private static double _defaultOffset = 100;

    /// <summary>Slides and fades a control content in from the right.</summary>
    public static Storyboard SlideAndFadeInFromRight(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        // The slide and the fade share the same seconds value, so both finish together. For
        // example, 0.5 seconds over a 800-wide presenter moves 800 units in half a second.
        StoryboardHelpers.AddSlideFromRight(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeIn(storyboard, seconds, false);

        // Pins the storyboard length to the requested seconds rather than letting WPF derive it
        // from the longest child timeline.
        storyboard.Duration = TimeSpan.FromSeconds(seconds);

        return storyboard;
    }

    /// <summary>Slides and fades a control content out to the left.</summary>
    public static Storyboard SlideAndFadeOutToLeft(this ContentPresenter control, float seconds)
    {
        // Each method only builds the storyboard and never starts it, so the caller decides when
        // to begin it and on which target.
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideToLeft(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeOut(storyboard, seconds);

        return storyboard;
    }

    /// <summary>Slides and fades a control content in from the left.</summary>
    public static Storyboard SlideAndFadeInFromLeft(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideFromLeft(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeIn(storyboard, seconds, false);

        return storyboard;
    }

    /// <summary>Slides and fades a control content out to the right.</summary>
    public static Storyboard SlideAndFadeOutToRight(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideToRight(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeOut(storyboard, seconds);

        return storyboard;
    }

    /// <summary>Slides and fades a control content in from the top.</summary>
    public static Storyboard SlideAndFadeInFromTop(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideFromTop(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeIn(storyboard, seconds, false);

        storyboard.Duration = TimeSpan.FromSeconds(seconds);

        return storyboard;
    }

    /// <summary>Slides and fades a control content out to the bottom.</summary>
    public static Storyboard SlideAndFadeOutToBottom(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideToBottom(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeOut(storyboard, seconds);

        return storyboard;
    }

    /// <summary>Slides and fades a control content in from the bottom.</summary>
    public static Storyboard SlideAndFadeInFromBottom(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideFromBottom(storyboard, seconds, control?.ActualWidth ?? _defaultOffset, 0.9f, true);
        StoryboardHelpers.AddFadeIn(storyboard, seconds, false);

        return storyboard;
    }

    /// <summary>Slides and fades a control content out to the top.</summary>
    public static Storyboard SlideAndFadeOutToTop(this ContentPresenter control, float seconds)
    {
        var storyboard = new Storyboard();

        StoryboardHelpers.AddSlideToTop(storyboard, seconds, control.ActualWidth, 0.9f, true);
        StoryboardHelpers.AddFadeOut(storyboard, seconds);

        return storyboard;
    }
}
