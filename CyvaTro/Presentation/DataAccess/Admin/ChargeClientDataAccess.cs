using System;
using Flurl.Http;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Billing;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Models;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// <seealso cref="CyvaTro.Presentation.Abstract.DataAccess.Admin.IChargeClientDataAccess" />
    [Export(typeof(IChargeClientDataAccess))]
    public class ChargeClientDataAccess : IChargeClientDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly IEventWriter _eventWriter;
        private readonly ICurrentUser _currentUser;
        private readonly AdministrationSettings _administrationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChargeClientDataAccess" /> class.
        /// </summary>
        /// <param name="eventWriter">The event writer.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="websiteInfo">The data access.</param>
        /// <param name="administrationSettings">The administration settings.</param>
        [ImportingConstructor]
        public ChargeClientDataAccess( IEventWriter eventWriter, ICurrentUser currentUser, IWebsiteInfoDataAccess websiteInfo, AdministrationSettings administrationSettings )
        {
            _eventWriter = eventWriter;
            _currentUser = currentUser;
            _websiteInfo = websiteInfo;
            _administrationSettings = administrationSettings;
        }

        /// <summary>
        /// Sends the charge.
        /// </summary>
        /// <param name="firstName">First name of the client.</param>
        /// <param name="lastName">Last name of the client.</param>
        /// <param name="chargeCode">The charge code.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="clientId">Unique identifer for the Client</param>
        /// <param name="tcn">The TCN.</param>
        public async Task SendCharge( string firstName, string lastName, string chargeCode, int quantity, int? clientId, string tcn = "" )
        {
            try
            {
                // Quantity is narrowed to short without overflow checking, so values outside its
                // range wrap: 40000 becomes -25536. tcn defaults to an empty string, not null.
                ClientChargeRequest request = new ClientChargeRequest()
                {
                    StationId = _administrationSettings.Location,
                    FirstName = firstName,
                    LastName = lastName,
                    Quantity = (short)quantity,
                    ClientId = clientId,
                    TCN = tcn,
                };

                // Unlike the other calls here, this posts even when the user is offline, and the
                // failure is handled by the catch clauses below. The URL is
                // api/clientCharge/{chargeCode}, and the request goes in the JSON body.
                await _websiteInfo.Api.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "clientCharge" )
                    .AppendPathSegment( chargeCode, false )
                    .PostJsonAsync( request );
            }
            catch( FlurlHttpException exp )
            {
                // This clause must stay before the general one so that HTTP failures log the
                // server's response body rather than only the status.
                string message = await exp.GetResponseStringAsync();

                // The original exception becomes the inner exception, so its details stay in the
                // log next to the server message.
                _eventWriter.Write( new Exception( message, exp ) );
            }
            catch ( Exception exp )
            {
                _eventWriter.Write( exp );
            }
        }
    }
}
