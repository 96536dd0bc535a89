/*
 * Contract for an asynchronous login with a secure password and a synchronous offline call by user
 * name.
 */
using System.Security;
using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract
{
  public interface ICheckPassword
  {
    Task Login(string userName, SecureString password);

    void Offline(string userName);
  }
}
