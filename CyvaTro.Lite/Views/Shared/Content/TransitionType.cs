namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>Animation style applied when transitioning between control steps.</summary>
public enum TransitionType
{
    /// <summary>No animation; content swaps instantly.</summary>
    None,

    /// <summary>Horizontal slide transition.</summary>
    Horizontal,

    /// <summary>Vertical slide transition.</summary>
    Vertical,
    
    /// <summary>Default transition.</summary>
    Default,
    
    /// <summary>Custom transition.</summary>
    Custom, 
}
