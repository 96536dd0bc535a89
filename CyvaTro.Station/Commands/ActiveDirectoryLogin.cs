/*
 * Logs in through the token service. The token and account are requested first; if either call
 * throws, a LoginMessage carrying the error is sent and the current user is not touched. On
 * success the user's previous bearer token is cleared, the new token is stored without a password,
 * and the JWT payload's roles claim decides Admin or User before home is shown.
 */
using System.ComponentModel.Composition;
using System.Text;
using System.Text.Json;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Messaging;

using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Enums;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Presentation.Enums;
using CyvaTro.UI.Messages;

namespace CyvaTro.Station.Commands;

/// <summary>
/// Logs in with the Active Directory (Entra) account of <see cref="IADTokenService"/>: its token becomes the bearer token,
/// and its app roles (<see cref="ActiveDirectoryRoles"/>) give the user's role.
/// </summary>
[Export("ActiveDirectoryLogin", typeof(ICommand))]
internal class ActiveDirectoryLogin : ICommand
{
    private static readonly string[] Scopes = [];

    private readonly IADTokenService _adTokenService;
    private readonly ICurrentUser _currentUser;
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public ActiveDirectoryLogin(IADTokenService adTokenService, ICurrentUser currentUser, PageActivation pageActivation)
    {
        _adTokenService = adTokenService;
        _currentUser = currentUser;
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => true;

    public async void Execute(object parameter)
    {
        string token;
        string userName;

        try
        {
            token = await _adTokenService.GetTokenAsync(Scopes);
            // A null account leaves the user name null rather than failing.
            userName = (await _adTokenService.GetAccountAsync(Scopes))?.Username;
        }
        catch (Exception exception)
        {
            WeakReferenceMessenger.Default.Send(new LoginMessage { ErrorMessage = exception.Message });
            return;
        }

        _currentUser.ClearBearerToken();
        _currentUser.UserName = userName;
        // No password takes part in this login, so any earlier one is dropped.
        _currentUser.Password = null;
        _currentUser.TokenResponse = new TokenResponse { AuthToken = token };
        _currentUser.LastUpdated = DateTime.UtcNow;
        // Admin is given only when the roles claim holds the Administrator value; a missing claim
        // yields an empty array and so User.
        _currentUser.UserRole = GetRoles(token).Contains(ActiveDirectoryRoles.Administrator) ? UserRole.Admin : UserRole.User;
        _pageActivation.ShowHome();
    }

    private static string[] GetRoles(string token)
    {
        // A JWT is header.payload.signature in base64url, so the middle part is taken and '-' and
        // '_' are mapped back to base64's '+' and '/'.
        string payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
        // Pads to a multiple of four: a length of 10 gives (4 - 2) % 4 = 2, adding "=="; a length
        // of 12 gives (4 - 0) % 4 = 0, adding nothing.
        payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');

        using var claims = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));

        // The roles claim must be a JSON array of strings, since EnumerateArray is called on it.
        return claims.RootElement.TryGetProperty(ActiveDirectoryRoles.Roles, out var roles)
            ? roles.EnumerateArray().Select(x => x.GetString()).ToArray()
            : [];
    }

    public event EventHandler CanExecuteChanged
    {
        // WPF re-queries CanExecute on RequerySuggested; this command's CanExecute is true
        // regardless.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
