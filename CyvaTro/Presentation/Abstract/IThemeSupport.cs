using System.Windows;

namespace CyvaTro.Presentation.Abstract {
  /// <summary>
  /// Theme Support Interface
  /// </summary>
  public interface IThemeSupport {
    /// <summary>
    /// Displays a theme selection dialog box to install the custom theme.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Saves the custom theme
    /// </summary>
    /// <param name="dictionary">Theme Dictionary</param>
    void SaveCustomTheme(ResourceDictionary dictionary);

    /// <summary>
    /// Gets the custom theme
    /// </summary>
    /// <returns></returns>
    ResourceDictionary GetCustomTheme();
  }
}
