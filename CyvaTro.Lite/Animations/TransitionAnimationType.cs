namespace CyvaTro.Lite.Animations;

/// <summary>Type of animation applied when a workflow transitions between steps.</summary>
public enum TransitionAnimationType
{
    /// <summary>No animation; content swaps instantly.</summary>
    None,

    /// <summary>Content slides and fades in from the right.</summary>
    SlideAndFadeInFromRight,

    /// <summary>Content slides and fades out to the left.</summary>
    SlideAndFadeOutToLeft
}
