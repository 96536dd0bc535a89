/*
 * Posts a charge for a TCN to the web API as a request with no body, with the TCN, charge code and
 * quantity carried in the path. From the caller's side it gives no feedback: nothing is sent while
 * the user is offline, and any failure is written to the event log instead of being thrown.
 */
using System;
using Flurl.Http;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// <seealso cref="CyvaTro.Presentation.Abstract.DataAccess.Admin.IChargeApplicantDataAccess" />
    [Export(typeof(IChargeApplicantDataAccess))]
    public class ChargeApplicantDataAccess : IChargeApplicantDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly IEventWriter _eventWriter;
        private readonly ICurrentUser _currentUser;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChargeApplicantDataAccess" /> class.
        /// </summary>
        /// <param name="eventWriter">The event writer.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="websiteInfo">The data access.</param>
        [ImportingConstructor]
        public ChargeApplicantDataAccess( IEventWriter eventWriter, ICurrentUser currentUser, IWebsiteInfoDataAccess websiteInfo )
        {
            _eventWriter = eventWriter;
            _currentUser = currentUser;
            _websiteInfo = websiteInfo;
        }

        /// <summary>
        /// Sends the charge.
        /// </summary>
        /// <param name="tcn">The TCN.</param>
        /// <param name="chargeCode">The charge code.</param>
        /// <param name="quantity">The quantity.</param>
        public async Task SendCharge( string tcn, string chargeCode, int quantity )
        {
            // Going offline returns silently, so callers cannot tell a skipped charge from a sent
            // one.
            if ( _currentUser.IsOffline )
            {
                return;
            }

            try
            {
                // Uses the token already held, without refreshing it. Because fullyEncode is
                // false, the slash in "api/charge" is kept, so TCN "T1", code "C2" and quantity 3
                // give api/charge/T1/C2/3.
                await _websiteInfo.Api.WithOAuthBearerToken(_currentUser.TokenResponse.AuthToken)
                    .AppendPathSegment("api/charge", false)
                    .AppendPathSegment(tcn, false)
                    .AppendPathSegment(chargeCode, false)
                    .AppendPathSegment(quantity, false)
                    .PostAsync();
            }
            catch( Exception exp )
            {
                // A non-success status arrives here as a Flurl exception and is only logged.
                _eventWriter.Write( exp );
            }
        }
    }
}
