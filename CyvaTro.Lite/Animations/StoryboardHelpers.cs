/*
 * Builds animations and appends them to a caller's storyboard: the slide helpers animate the
 * Margin property and the fade helpers animate Opacity. Each slide helper only chooses a start and
 * an end Thickness and hands them to AddSlide, which wraps them in a ThicknessAnimation. Every
 * animation then goes through Add, which sets its property path and adds it to the storyboard's
 * children. No target object is set here; the storyboard takes it from how the caller begins it.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace CyvaTro.Lite.Animations;

/// <summary>Adds slide (margin) and fade (opacity) animations to a storyboard.</summary>
public static class StoryboardHelpers
{
    /// <summary>
    /// Starts with the left margin at offset and the right margin at -offset, then ends at a zero
    /// margin. With keepMargin false, the left margin starts at 0 and only the right margin moves.
    /// For example, offset 200 starts at (200,0,-200,0), or at (0,0,-200,0) without keepMargin.
    /// </summary>
    public static void AddSlideFromRight(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(keepMargin ? offset : 0, 0, -offset, 0), new Thickness(0), decelerationRatio);

    public static void AddSlideFromLeft(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(-offset, 0, keepMargin ? offset : 0, 0), new Thickness(0), decelerationRatio);

    public static void AddSlideFromTop(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0, -offset, 0, keepMargin ? offset : 0), new Thickness(0), decelerationRatio);

    public static void AddSlideFromBottom(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0, keepMargin ? offset : 0, 0, -offset), new Thickness(0), decelerationRatio);

    /// <summary>
    /// The To- helpers mirror the From- helpers: they start at a zero margin and end at the margin
    /// the matching From- helper starts at.
    /// </summary>
    public static void AddSlideToRight(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0), new Thickness(keepMargin ? offset : 0, 0, -offset, 0), decelerationRatio);

    public static void AddSlideToLeft(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0), new Thickness(-offset, 0, keepMargin ? offset : 0, 0), decelerationRatio);

    public static void AddSlideToTop(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0), new Thickness(0, -offset, 0, keepMargin ? offset : 0), decelerationRatio);

    public static void AddSlideToBottom(Storyboard storyboard, float seconds, double offset, float decelerationRatio = 0.9f, bool keepMargin = true) =>
        AddSlide(storyboard, seconds, new Thickness(0), new Thickness(0, keepMargin ? offset : 0, 0, -offset), decelerationRatio);

    /// <summary>Fades in to full opacity, from transparent (or from the current opacity when <paramref name="fromCurrent"/>).</summary>
    public static void AddFadeIn(Storyboard storyboard, float seconds, bool fromCurrent = false)
    {
        // To is always 1. From is set only when fromCurrent is false, so with fromCurrent the fade
        // starts at the element's present opacity.
        var animation = new DoubleAnimation { Duration = new Duration(TimeSpan.FromSeconds(seconds)), To = 1 };
        if (!fromCurrent)
        {
            animation.From = 0;
        }

        Add(storyboard, animation, "Opacity");
    }

    public static void AddFadeOut(Storyboard storyboard, float seconds)
    {
        // With no From, the fade starts at the present opacity.
        Add(storyboard, new DoubleAnimation { Duration = new Duration(TimeSpan.FromSeconds(seconds)), To = 0 }, "Opacity");
    }

    private static void AddSlide(Storyboard storyboard, float seconds, Thickness from, Thickness to, float decelerationRatio)
    {
        // A deceleration ratio of 0.9 (the default) spends the last 90% of the duration slowing to
        // a stop.
        Add(storyboard, new ThicknessAnimation
        {
            Duration = new Duration(TimeSpan.FromSeconds(seconds)),
            From = from,
            To = to,
            DecelerationRatio = decelerationRatio
        }, "Margin");
    }

    private static void Add(Storyboard storyboard, AnimationTimeline animation, string property)
    {
        // Only the property path is set on the animation, so it applies that property to whatever
        // target the storyboard runs against.
        Storyboard.SetTargetProperty(animation, new PropertyPath(property));
        storyboard.Children.Add(animation);
    }
}
