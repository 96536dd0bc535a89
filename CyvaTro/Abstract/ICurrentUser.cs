/*
 * Describes the signed-in user: a user name with a SecureString password, identity and contact
 * details, permission flags, online or offline state, client ids, a role, signature bytes and
 * bearer token data. It also has calls to refresh the token, switch to offline use under a user
 * name, log off and clear the bearer token.
 */
using System;
using System.Security;
using System.Threading.Tasks;

using CyvaTro.Concrete;
using CyvaTro.Enums;

namespace CyvaTro.Abstract;

public interface ICurrentUser
{
    string UserName { get; set; }

    SecureString Password { get; set; }

    string FullName { get; }

    string UserId { get; }

    string Email { get; }

    string EmailName { get; }

    bool CanChangeSettings { get; }

    bool CanLogin { get; }

    bool CanUsePrintServer { get; }

    bool IsChannelingUser { get; set; }

    Guid[] ClientIds { get; set; }

    DateTime? LastUpdated { get; set; }

    UserRole? UserRole { get; set; }

    bool IsOffline { get; }

    bool IsOnline { get; }

    byte[] Signature { get; set; }

    // Bearer Token info.
    TokenResponse TokenResponse { get; set; }

    Task UpdateTokenAsync();

    void Offline(string userName);

    Task LogoffAsync();

    void ClearBearerToken();
}
