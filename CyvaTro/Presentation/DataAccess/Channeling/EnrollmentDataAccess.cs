using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Channeling;
using CyvaTro.Integration.Common.Extensions;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Channeling;
using CyvaTro.Presentation.Contracts;

namespace CyvaTro.Presentation.DataAccess.Channeling
{
    /// <summary>
    /// Channeling API enrollment calls. Each call refreshes the user's token before sending the
    /// bearer header.
    /// </summary>
    [Export(typeof(IEnrollmentDataAccess))]
    public class EnrollmentDataAccess : IEnrollmentDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly ICurrentUser _currentUser;
        private readonly IEventWriter _eventWriter;
        private readonly IMessageBox _messageBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnrollmentDataAccess" /> class.
        /// </summary>
        /// <param name="currentUser">The current user.</param>
        /// <param name="eventWriter">The event writer.</param>
        /// <param name="websiteInfo">The data access.</param>
        /// <param name="messageBox">The message box.</param>
        [ImportingConstructor]
        public EnrollmentDataAccess( ICurrentUser currentUser, IEventWriter eventWriter,
            IWebsiteInfoDataAccess websiteInfo, IMessageBox messageBox )
        {
            _currentUser = currentUser;
            _eventWriter = eventWriter;
            _websiteInfo = websiteInfo;
            _messageBox = messageBox;
        }

        /// <summary>
        /// Gets the enrollment pagination details asynchronously.
        /// </summary>
        /// <param name="enrollmentPagination">The enrollment pagination.</param>
        /// <returns>Task&lt;EnrollmentPaginationDetails&gt;.</returns>
        public async Task<EnrollmentPaginationDetails> GetEnrollments( EnrollmentPagination enrollmentPagination )
        {
            // The refresh is outside the try, so its failure reaches the caller, while HTTP errors
            // return null.
            await _currentUser.UpdateTokenAsync();
            try
            {
                return await _websiteInfo.ChannelingApi.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "v1", "enrollment", "page" )
                    .PostJsonAsync( enrollmentPagination ).ReceiveJson<EnrollmentPaginationDetails>();
            }
            catch ( FlurlHttpException exp )
            {
                // The status code and the server's error text are logged. Nothing is shown to the
                // user.
                string message = await exp.GetResponseErrorAsync();
                _eventWriter.Write( $"Status Code: {exp.StatusCode}{Environment.NewLine}{message}" );
            }

            return null;
        }

        /// <summary>
        /// Mark an enrollment a Sent to COP asynchronously.
        /// </summary>
        /// <param name="enrollmentId">The enrollment identifier.</param>
        /// <returns>Task&lt;System.String&gt;.</returns>
        public async Task<string> UpdateCOP( Guid enrollmentId )
        {
            await _currentUser.UpdateTokenAsync();
            try
            {
                // POST with no body to api/v1/enrollment/syncstatus/{enrollmentId}.
                var response = await _websiteInfo.ChannelingApi.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "v1", "enrollment", "syncstatus", enrollmentId )
                    .PostAsync();

                // 204 means the enrollment was not in Ready To View. An empty string means
                // success, and null means the HTTP call failed.
                return response.StatusCode == 204 ? "Enrollment not in Ready To View state" : "";
            }
            catch ( FlurlHttpException exp )
            {
                string message = await exp.GetResponseErrorAsync();
                _eventWriter.Write( $"Status Code: {exp.StatusCode}{Environment.NewLine}{message}" );
            }
            return null;
        }

        /// <summary>
        /// Gets the enrollment statuses from the channeling API asynchronously.
        /// </summary>
        /// <param name="referenceId">The reference identifier for the enrollment to get the status for.</param>
        /// <returns>
        /// The dictionary where key is equal to the reference id and the value equal to the enrollment status.
        /// </returns>
        public async Task<Dictionary<string, EnrollmentStatus>> GetEnrollmentStatusesAsync( string[] referenceId )
        {
            // Here the refresh is inside the try, so its failure is shown to the user and returns
            // null.
            try
            {
                await _currentUser.UpdateTokenAsync();

                // The reference ids are posted as a JSON array, and the reply is keyed by
                // reference id.
                return await _websiteInfo.ChannelingApi.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api", "v1", "enrollment", "status" )
                    .PostJsonAsync( referenceId )
                    .ReceiveJson<Dictionary<string, EnrollmentStatus>>();
            }
            catch ( FlurlHttpException exp )
            {
                string message = await exp.GetResponseErrorAsync();
                _eventWriter.Write( $"Status Code: {exp.StatusCode}{Environment.NewLine}{message}" );
                _messageBox.ShowError( exp.Message, "Error retrieving status" );
            }
            catch ( Exception exp)
            {
                // The innermost exception is used so the shown text names the root cause.
                exp = exp.GetBaseException();
                _messageBox.ShowError( exp.Message, "Error retrieving status" );
            }

            return null;
        }

        /// <summary>
        /// Gets the submissions for the enrollment asynchronously.
        /// </summary>
        /// <param name="enrollmentId">The enrollment identifier.</param>
        /// <returns>Task&lt;SubmissionResponse[]&gt;.</returns>
        public async Task<SubmissionResponse[]> GetSubmissionsAsync( Guid enrollmentId )
        {
            await _currentUser.UpdateTokenAsync();
            try
            {
                // GET api/v1/enrollment/{enrollmentId}/submissions. HTTP errors are logged and
                // return null.
                return await _websiteInfo.ChannelingApi.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken ).AppendPathSegments( "api", "v1", "enrollment", enrollmentId, "submissions" ).GetJsonAsync<SubmissionResponse[]>();
            }
            catch ( FlurlHttpException exp )
            {
                string message = await exp.GetResponseErrorAsync();
                _eventWriter.Write( $"Status Code: {exp.StatusCode}{Environment.NewLine}{message}" );
            }
            return null;
        }

    }
}
