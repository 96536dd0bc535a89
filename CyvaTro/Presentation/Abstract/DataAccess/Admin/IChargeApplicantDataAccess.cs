using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  /// <summary>
  /// Charge Api Integration Applicant Interface
  /// </summary>
  public interface IChargeApplicantDataAccess
  {
    /// <summary>
    /// Sends a charge associated with an existing Applicant
    /// </summary>
    /// <param name="tcn">Existing Applicant's TCN (searches are on end of TCN)</param>
    /// <param name="chargeCode">Charge Code</param>
    /// <param name="quantity">Charge Quantity (default 1)</param>
    /// <returns></returns>
    Task SendCharge(string tcn, string chargeCode, int quantity);
  }

}
