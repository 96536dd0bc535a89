namespace CyvaTro.Lite.Services;

/// <summary>Identifies a navigation frame.</summary>
public enum FrameType
{
    /// <summary>The application's main window.</summary>
    MainWindow
}
