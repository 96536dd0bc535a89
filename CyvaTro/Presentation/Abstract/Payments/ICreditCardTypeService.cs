using CyvaTro.Presentation.Services.CreditCard;

namespace CyvaTro.Presentation.Abstract.Payments
{
  /// <summary>
  /// Credit Card Type Identification Interface
  /// </summary>
  public interface ICreditCardTypeService
  {
    /// <summary>
    /// Detects a credit card using bin ranges
    /// </summary>
    /// <param name="cardNumber"></param>
    /// <returns></returns>
    CardIdentification DetectCard(string cardNumber);

    /// <summary>
    /// Takes the same card number string as DetectCard and returns the same CardIdentification
    /// type.
    /// </summary>
    CardIdentification DetectCardFull(string cardNumber);
  }
}
