namespace CyvaTro.Presentation.Enums
{
  /// <summary>
  /// Credit Card Types
  /// </summary>
  public enum CreditCardType
  {
    /// <summary>
    /// None is 0, the default for an unset field; Invalid is 1.
    /// </summary>
    None,
    Invalid,
    Visa,
    MasterCard,
    Discover,
    AmericanExpress,
    DinersClub,
    CarteBlanche,
    Jcb
  }
}
