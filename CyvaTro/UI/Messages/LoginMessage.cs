/*
 * Message carrying a user name and an error message text.
 */
namespace CyvaTro.UI.Messages
{
    public class LoginMessage
    {
        public string UserName { get; set; }

        public string ErrorMessage { get; set; }
    }
}
