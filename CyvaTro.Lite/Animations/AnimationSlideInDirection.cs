namespace CyvaTro.Lite.Animations;

/// <summary>Directions a content presenter can slide in or out of during a workflow step transition.</summary>
public enum AnimationSlideInDirection
{
    /// <summary>Slide in or out of the left edge.</summary>
    Left,

    /// <summary>Slide in or out of the right edge.</summary>
    Right,

    /// <summary>Slide in or out of the top edge.</summary>
    Top,

    /// <summary>Slide in or out of the bottom edge.</summary>
    Bottom,
}
