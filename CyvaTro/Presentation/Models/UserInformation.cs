/*
 * A plain holder of a user's name, full name and email.
 */
namespace CyvaTro.Presentation.Models
{
  public class UserInformation
  {
    public string UserName { get; set; }

    public string FullName { get; set; }

    public string Email { get; set; }
  }
}
