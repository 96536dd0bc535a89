/*
 * Contract that asynchronously returns a decimal price for a given charge code.
 */
using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  public interface IClientPriceDataAccess
  {
    Task<decimal> GetClientPriceAsync(string chargeCode);
  }
}
