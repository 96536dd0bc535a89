/*
 * Contract that asynchronously sends an already built System.Net.Mail MailMessage.
 */
using System.Net.Mail;
using System.Threading.Tasks;

namespace CyvaTro.Presentation.Abstract
{
  public interface IEmailService
  {
    Task SendEmailAsync(MailMessage mailMessage);
  }
}
