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
    /// <seealso cref="CyvaTro.Presentation.Abstract.DataAccess.Admin.IPrintCardDataAccess" />
    [Export(typeof(IPrintCardDataAccess))]
    public class PrintCardDataAccess : IPrintCardDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly IEventWriter _eventWriter;
        private readonly ICurrentUser _currentUser;
        private readonly AdministrationSettings _administrationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintCardDataAccess" /> class.
        /// </summary>
        /// <param name="eventWriter">The event writer.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="websiteInfo">The data access.</param>
        /// <param name="administrationSettings">The administration settings.</param>
        [ImportingConstructor]
        public PrintCardDataAccess( IEventWriter eventWriter, ICurrentUser currentUser, IWebsiteInfoDataAccess websiteInfo, AdministrationSettings administrationSettings )
        {
            _eventWriter = eventWriter;
            _currentUser = currentUser;
            _websiteInfo = websiteInfo;
            _administrationSettings = administrationSettings;
        }

        /// <summary>
        /// Sends the print card request.
        /// </summary>
        /// <param name="firstName">First name of the client.</param>
        /// <param name="lastName">Last name of the client.</param>
        /// <param name="applicantId">The applicant id.</param>
        /// <param name="clientId">Unique identifier for the client.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="isCollector">This print card is for a collector</param>
        public async Task SendAsync( string firstName, string lastName, string applicantId, int? clientId, int quantity, bool? isCollector )
        {
            // Offline, the print card request is skipped and nothing is logged.
            if ( _currentUser.IsOffline )
            {
                return;
            }

            try
            {
                // This anonymous object is serialized by property name, so renaming a property
                // changes the JSON the server receives. Quantity stays an int here, unlike the
                // short used for client charges. ClientId and IsCollector may be null.
                var request = new
                {
                    StationId = _administrationSettings.Location,
                    FirstName = firstName,
                    LastName = lastName,
                    Quantity = quantity,
                    ClientId = clientId,
                    ApplicantId = applicantId,
                    IsCollector = isCollector
                };

                // Posts to api/printcard with the station's location in the body rather than in
                // the path.
                await _websiteInfo.Api.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "printcard" )
                    .PostJsonAsync( request );
            }
            catch ( Exception exp )
            {
                // Failures are logged and not rethrown, so the caller cannot tell whether the card
                // request was accepted.
                _eventWriter.Write( exp );
            }
        }
    }
}
