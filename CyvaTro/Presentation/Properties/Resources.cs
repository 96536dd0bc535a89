/*
 * Fixed English message texts exposed through read-only static properties, so each message reads
 * the same wherever it is used.
 */
namespace CyvaTro.Presentation.Properties
{
    /// <summary>
    /// Texts of the backend clients.
    /// </summary>
    internal static class Resources
    {
        internal static string ConnectionFailed => "The connection to the server failed.";

        internal static string UserNamePasswordInvalid => "The user name or password is invalid.";

        internal static string EnrollmentLoginNotEnabled => "Enrollment login is not enabled for this user.";
    }
}
