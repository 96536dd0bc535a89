using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  /// <summary>
  /// Charge Api Integration Interface used to persist current activity to the server
  /// </summary>
  public interface IChargeClientDataAccess
  {
    /// <summary>
    /// Sends a charge to the server for ClientId, returns list of activities
    /// </summary>
    /// <param name="firstName">Applicants First Name</param>
    /// <param name="lastName">Applicants Last Name</param>
    /// <param name="chargeCode">Charge Code</param>
    /// <param name="quantity">Charge Quantity</param>
    /// <param name="clientId">Client Id</param>
    /// <param name="tcn">Transaction Control Number Optional</param>
    /// <returns></returns>
    Task SendCharge(string firstName, string lastName, string chargeCode, int quantity, int? clientId, string tcn = "");
  }
}
