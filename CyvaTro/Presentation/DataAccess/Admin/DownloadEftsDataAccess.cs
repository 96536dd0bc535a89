/*
 * Fetches the bytes of an EFTS file, either by TCN from the main web API or by enrollment id from
 * the channeling API. Both overloads follow the same steps: return null when offline, refresh the
 * user's token, then download with that bearer token. A failed token refresh is logged and
 * rethrown as InvalidOperationException, while a failed download is logged and becomes null.
 * Callers must therefore handle both a null result and that exception.
 */
using Flurl;
using System;
using Flurl.Http;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Abstract;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// Class that manages download of Efts files.
    public class DownloadEftsDataAccess : IEftsFileDownloadDataAccess
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly ICurrentUser _currentUser;
        private readonly IEventWriter _eventWriter;

        [ImportingConstructor]
        public DownloadEftsDataAccess( ICurrentUser currentUser, IEventWriter eventWriter, IWebsiteInfoDataAccess websiteInfo )
        {
            _currentUser = currentUser;
            _eventWriter = eventWriter;
            _websiteInfo = websiteInfo;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DownloadEftsDataAccess" /> is channeling user.
        /// </summary>
        /// <value><c>true</c> if channeling user; otherwise, <c>false</c>.</value>
        public bool ChannelingUser => false;

        /// <summary>
        /// Downloads the specified efts file for the tcn.
        /// </summary>
        /// <param name="tcn">The TCN.</param>
        /// <returns>Task&lt;System.Byte[]&gt;.</returns>
        public async Task<byte[]> Download( string tcn )
        {
            if ( _currentUser.IsOffline )
            {
                return null;
            }

            try
            {
                // The refresh must succeed before TokenResponse.AuthToken is read below; its
                // original exception goes only to the event log.
                await _currentUser.UpdateTokenAsync();
            }
            catch ( Exception exp )
            {
                _eventWriter.Write( exp );
                throw new InvalidOperationException( "Invalid User Access Token" );
            }
            try
            {
                // Each argument becomes its own path segment, so TCN "T1" gives api/efts/T1 under
                // the main API base.
                return await _websiteInfo.Api.AppendPathSegments( "api", "efts", tcn )
                    .WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .GetBytesAsync();
            }
            catch ( Exception exp )
            {
                _eventWriter.Write( exp );
            }
            // Reached only after a download failure has been logged.
            return null;
        }

        /// <summary>
        /// Downloads the specified efts file for the enrollment.
        /// </summary>
        /// <param name="enrollmentId">The enrollment identifier.</param>
        /// <returns>Task&lt;System.Byte[]&gt;.</returns>
        public async Task<byte[]> Download( Guid enrollmentId )
        {
            if ( _currentUser.IsOffline )
            {
                return null;
            }

            try
            {
                // Same refresh-or-throw step as the TCN overload.
                await _currentUser.UpdateTokenAsync();
            }
            catch ( Exception exp )
            {
                _eventWriter.Write( exp );
                throw new InvalidOperationException( "Invalid User Access Token" );
            }
            try
            {
                // Goes to the channeling API without the api prefix, giving efts/{enrollmentId}
                // with the Guid in its default string form.
                return await _websiteInfo.ChannelingApi.AppendPathSegments( "efts", enrollmentId )
                    .WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .GetBytesAsync();
            }
            catch ( Exception exp )
            {
                _eventWriter.Write( exp );
            }
            return null;
        }

    }
}
