namespace CyvaTro.Presentation.Enums {
  /// <summary>
  /// Enumeration of Application Themes
  /// </summary>
  public enum ApplicationTheme {
    /// <summary>
    /// Values are implicit from order, starting at zero; reordering changes them.
    /// </summary>
    CyvaTro,
    DorneVik,
    Inquiries,
    LannoRel
  }
}
