using Flurl;
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Extensions;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Extensions;
using CyvaTro.Presentation.Properties;
using System;
using System.Security;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// <seealso cref="CyvaTro.Presentation.Abstract.DataAccess.Admin.IAuthorizationDataAccess" />
    [Export(typeof(IAuthorizationDataAccess))]
    [PartCreationPolicy( CreationPolicy.Shared)]
    [ExportMetadata( "IsNullObject", true )]
    public class AuthorizationDataAccess : IAuthorizationDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationDataAccess" /> class
        /// </summary>
        /// <param name="websiteInfo">Web Site information.</param>
        [ImportingConstructor]
        public AuthorizationDataAccess( IWebsiteInfoDataAccess websiteInfo )
        {
            _websiteInfo = websiteInfo;
        }

        /// <summary>
        /// Gets a token based on the loaded userName and password.
        /// </summary>
        /// <returns>Task&lt;TokenResponse&gt;.</returns>
        public Task<TokenResponse> GetToken()
        {
            // Always ends in a failed task, because the domain overload cannot obtain a token.
            return GetToken( (string)null );
        }
        /// <summary>
        /// Gets a token based on the loaded userName and password.
        /// </summary>
        /// <param name="domain">The domain to get the token for.</param>
        /// <returns>Task&lt;TokenResponse&gt;.</returns>
        public async Task<TokenResponse> GetToken( string domain )
        {
            // Makes the method asynchronous, so the exception is carried by the returned task
            // instead of being thrown by the call.
            await Task.CompletedTask;
            throw new ApplicationException( "Username and Password are required parameters" );
        }

        /// <summary>
        /// Gets a token based on a user supplied user name and password.
        /// </summary>
        /// <returns>CyvaTro.Concrete.TokenResponse.</returns>
        public async Task<TokenResponse> GetToken( string userName, SecureString password )
        {
            return await GetToken( _websiteInfo.Api, userName, password.ToInsecureString() );
        }

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Task&lt;TokenResponse&gt;.</returns>
        public async Task<TokenResponse> GetToken( string domain,string userName, string password )
        {
            // A null password returns a null token without calling the server. An empty password
            // is still sent.
            if ( password == null )
            {
                return null;
            }

            try
            {
                var request = new { UserName = userName, Password = password };
                // The domain is used as the base URL. The user name and password go in the JSON
                // body.
                return await domain.AppendPathSegments( "api", "Authorization" )
                    .PostJsonAsync( request )
                    .ReceiveJson<TokenResponse>();
            }
            catch ( FlurlHttpException exp )
            {
                // No response at all means the server was not reached.
                if ( exp.Call.HttpResponseMessage == null )
                {
                    throw new ApplicationException( Resources.ConnectionFailed );
                }

                switch ( exp.Call.HttpResponseMessage.StatusCode )
                {
                    // 400 is treated as invalid credentials and 403 as login not enabled. Other
                    // statuses keep the HTTP exception message.
                    case HttpStatusCode.BadRequest:
                        throw new ApplicationException( Resources.UserNamePasswordInvalid );
                    case HttpStatusCode.Forbidden:
                        throw new ApplicationException( Resources.EnrollmentLoginNotEnabled );
                }

                throw new ApplicationException( exp.Message );
            }
            catch ( HttpRequestException exp )
            {
                // The inner exception's message is preferred when one is present.
                if ( exp.InnerException != null )
                {
                    throw new ApplicationException( exp.InnerException.Message );
                }

                throw new ApplicationException( exp.Message );
            }
        }
    }
}
