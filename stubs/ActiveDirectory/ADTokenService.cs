// Stand-in for the Microsoft Entra / Active Directory sign-in (an MSAL public client with the tenant's app registration),
// which is not in the project. It signs in the Windows user of this machine: the token is an unsigned JWT naming that
// user, with no app roles, so the station's Active Directory login can run without a tenant.
using System.ComponentModel.Composition;
using System.Text;
using System.Text.Json;
using Microsoft.Identity.Client;
using CyvaTro.Presentation.Abstract;

namespace CyvaTro.Presentation.Services
{
    [Export(typeof(IADTokenService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ADTokenService : IADTokenService
    {
        private Account _account;

        public Task<string> GetTokenAsync(string[] scope)
        {
            _account ??= new Account($"{Environment.UserName}@{Environment.UserDomainName}");
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string header = Encode(new { alg = "none", typ = "JWT" });
            string payload = Encode(new { name = Environment.UserName, preferred_username = _account.Username, scp = string.Join(' ', scope), iat = now, exp = now + 3600 });
            // The signature part is empty and alg is none, whereas access tokens from Microsoft
            // Entra are signed.
            return Task.FromResult($"{header}.{payload}.");
        }

        public Task<IAccount> GetAccountAsync(string[] scope) => Task.FromResult<IAccount>(_account);

        public void ClearAccount() => _account = null;

        public Task LogOffAsync()
        {
            ClearAccount();
            return Task.CompletedTask;
        }

        private static string Encode(object value) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value))).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private sealed class Account(string userName) : IAccount
        {
            public string Username => userName;

            public string Environment => "localhost";

            public AccountId HomeAccountId => null;
        }
    }
}
