namespace CyvaTro.Presentation.Enums {
  /// <summary>
  /// Channeler list
  /// </summary>
  public enum Channeler {
    /// <summary>
    /// Implicit values: Inquiries is 0, LordaVio 1; reordering changes them.
    /// </summary>
    Inquiries,
    LordaVio
  }
}
