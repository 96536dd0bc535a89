/*
 * Holds the logged-in user's name, password, role and backend bearer token as one shared instance,
 * and derives the user's permissions from the role. UpdateTokenAsync fetches a token from the
 * stored name and password through the authorization data access and stamps LastUpdated, which the
 * expiry check uses. Offline drops the token and sets the Offline role, which stops later
 * refreshes. LogoffAsync clears everything, so CanLogin turns false.
 */
using System.ComponentModel.Composition;
using System.Security;
using CyvaTro.Abstract;
using CyvaTro.Enums;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;

namespace CyvaTro.Concrete
{
    /// <summary>
    /// The user logged in on this station and the bearer token of the backend.
    /// </summary>
    [Export(typeof(ICurrentUser))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CurrentUser : ICurrentUser
    {
        private readonly IAuthorizationDataAccess _authorizationDataAccess;

        [ImportingConstructor]
        public CurrentUser(IAuthorizationDataAccess authorizationDataAccess)
        {
            _authorizationDataAccess = authorizationDataAccess;
        }

        public string UserName { get; set; }

        public SecureString Password { get; set; }

        public string FullName => UserName;

        public string UserId => TokenResponse?.Id;

        public string Email => UserName;

        /// <summary>
        /// For "jane@host" this gives "jane". A name without '@' comes back whole.
        /// </summary>
        public string EmailName => UserName?.Split('@')[0];

        public bool CanChangeSettings => UserRole is Enums.UserRole.Admin or Enums.UserRole.SuperUser;

        /// <summary>
        /// A null role means nobody is logged in. Offline counts as a role, so an offline user can
        /// still log in.
        /// </summary>
        public bool CanLogin => UserRole is not null;

        public bool CanUsePrintServer => CanLogin && !IsOffline;

        public bool IsChannelingUser { get; set; }

        public Guid[] ClientIds { get; set; }

        public DateTime? LastUpdated { get; set; }

        public UserRole? UserRole { get; set; }

        public bool IsOffline => UserRole == Enums.UserRole.Offline;

        /// <summary>
        /// A token is required, so this is false before the first UpdateTokenAsync and after
        /// ClearBearerToken, even for a logged-in user.
        /// </summary>
        public bool IsOnline => !IsOffline && TokenResponse is not null;

        public byte[] Signature { get; set; }

        public TokenResponse TokenResponse { get; set; }

        /// <summary>
        /// Gets a new token with the user name and password when there is none or it has expired.
        /// </summary>
        public async Task UpdateTokenAsync()
        {
            // Offline sets no password, so there is nothing to fetch a token with.
            if (IsOffline) return;
            // A token is kept until IsExpired, given the time it was fetched, reports it as
            // expired.
            if (TokenResponse is not null && !TokenResponse.IsExpired(LastUpdated)) return;
            if (string.IsNullOrEmpty(UserName) || Password is null)
            {
                // Without credentials, an existing token is left as it is, even if it has expired.
                // Only having no token at all is an error.
                if (TokenResponse is null) throw new InvalidOperationException("No user is logged in");
                return;
            }

            TokenResponse = await _authorizationDataAccess.GetToken(UserName, Password);
            LastUpdated = DateTime.UtcNow;
        }

        public void Offline(string userName)
        {
            ClearBearerToken();
            UserName = userName;
            Password = null;
            UserRole = Enums.UserRole.Offline;
        }

        public async Task LogoffAsync()
        {
            await Task.CompletedTask;
            ClearBearerToken();
            UserName = null;
            // The SecureString is disposed before its reference is dropped, so its protected
            // memory is released.
            Password?.Dispose();
            Password = null;
            UserRole = null;
            IsChannelingUser = false;
            ClientIds = null;
            Signature = null;
        }

        public void ClearBearerToken()
        {
            TokenResponse = null;
            LastUpdated = null;
        }
    }
}
