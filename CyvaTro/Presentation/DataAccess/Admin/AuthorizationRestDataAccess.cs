/*
 * Exchanges a user name and password for an AuthorizationToken by posting a password grant as form
 * fields to the Authenticate endpoint under the given domain. Transport and HTTP failures are
 * turned into ApplicationException messages.
 */
using Flurl;
using System;
using Flurl.Http;
using CyvaTro.Presentation.Abstract;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net.Http;
using System.Threading.Tasks;
using CyvaTro.Concrete;
using CyvaTro.Extensions;
using System.Net;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Properties;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// <seealso cref="IWebAuthorization" />
    [Export( typeof( IWebAuthorization ) )]
    public class AuthorizationRestDataAccess : IWebAuthorization
    {
        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Task&lt;AuthorizationToken&gt;.</returns>
        public async Task<AuthorizationToken> GetToken( string domain, string userName, string password )
        {
            // A null password skips the request and returns null, but an empty password is still
            // sent.
            if ( password == null )
            {
                return null;
            }

            FormUrlEncodedContent content = new FormUrlEncodedContent( new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>( "grant_type", "password" ),
                new KeyValuePair<string, string>( "username", userName ),
                new KeyValuePair<string, string>( "password", password )
            } );
            try
            {
                // With fullyEncode set to false, reserved characters in the segment are left
                // unescaped, and the domain string is used as the base URL exactly as given.
                return await domain.AppendPathSegment("Authenticate", false)
                    .PostAsync( content )
                    .ReceiveJson<AuthorizationToken>();
            }
            catch ( FlurlHttpException exp )
            {
                // With no response, the null status matches no case. OK and every code other than
                // BadRequest also fall through to the generic message below, so only BadRequest
                // maps to the invalid-credentials resource text.
                switch ( exp.Call.HttpResponseMessage?.StatusCode )
                {
                    case HttpStatusCode.OK:
                        break;
                    case HttpStatusCode.BadRequest:
                        throw new ApplicationException( Resources.UserNamePasswordInvalid );
                }

                throw new ApplicationException( exp.Message );
            }
            catch ( HttpRequestException exp )
            {
                // The inner exception's message is used when one exists, otherwise the outer one;
                // neither exception is attached to the new one.
                if ( exp.InnerException != null )
                {
                    throw new ApplicationException( exp.InnerException.Message );
                }

                throw new ApplicationException( exp.Message );
            }
        }
    }
}
