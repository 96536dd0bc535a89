/*
 * Contract that asynchronously sends an applicant's names and id, an optional client id, a
 * quantity and an optional collector flag.
 */
using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract.DataAccess.Admin
{
  public interface IPrintCardDataAccess
  {
    Task SendAsync(string firstName, string lastName, string applicantId, int? clientId, int quantity, bool? isCollector);
  }
}
