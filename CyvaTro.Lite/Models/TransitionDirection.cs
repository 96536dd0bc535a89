namespace CyvaTro.Lite.Models;

/// <summary>Direction of a workflow transition.</summary>
public enum TransitionDirection
{
    /// <summary>Navigating back.</summary>
    Back,

    /// <summary>Navigating forward.</summary>
    Next
}
