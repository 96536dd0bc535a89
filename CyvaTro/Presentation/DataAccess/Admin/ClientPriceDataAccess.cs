/*
 * Looks up the price of one charge code at this station's configured location from the web API.
 * The result is decimal zero when the user is offline or when the request or JSON parsing fails,
 * so a zero does not tell a real zero price from a failure.
 */
using System;
using Flurl.Http;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Models;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// <seealso cref="CyvaTro.Presentation.Abstract.DataAccess.Admin.IClientPriceDataAccess" />
    [Export(typeof(IClientPriceDataAccess))]
    public class ClientPriceDataAccess : IClientPriceDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly IEventWriter _eventWriter;
        private readonly ICurrentUser _currentUser;
        private readonly AdministrationSettings _administrationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPriceDataAccess" /> class.
        /// </summary>
        /// <param name="eventWriter">The event writer.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="websiteInfo">The data access.</param>
        /// <param name="administrationSettings">The administration settings.</param>
        [ImportingConstructor]
        public ClientPriceDataAccess( IEventWriter eventWriter, ICurrentUser currentUser, IWebsiteInfoDataAccess websiteInfo, AdministrationSettings administrationSettings )
        {
            _eventWriter = eventWriter;
            _currentUser = currentUser;
            _websiteInfo = websiteInfo;
            _administrationSettings = administrationSettings;
        }

        /// <summary>
        /// Get the discounted client price.
        /// </summary>
        /// <param name="chargeCode">The charge code to return the price for.</param>
        public async Task<decimal> GetClientPriceAsync( string chargeCode )
        {
            if ( _currentUser.IsOffline )
            {
                return decimal.Zero;
            }

            try
            {
                // Builds api/clientPrice/{chargeCode}/{Location}; for example, code "C2" at a
                // Location that renders as 7 requests api/clientPrice/C2/7 and expects a bare JSON
                // number as the body. The stored token is used as it is, with no refresh first.
                return await _websiteInfo.Api.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "clientPrice" )
                    .AppendPathSegment( chargeCode, false )
                    .AppendPathSegment( _administrationSettings.Location, false )
                    .GetJsonAsync<decimal>();
            }
            catch( Exception exp )
            {
                // The exception is logged and swallowed, and control falls through to the zero
                // return below.
                _eventWriter.Write( exp );
            }

            return decimal.Zero;
        }
    }
}
