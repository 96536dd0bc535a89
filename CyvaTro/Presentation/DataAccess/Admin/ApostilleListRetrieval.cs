/*
 * Keeps a local XML copy of a string-to-bool table fetched from the web API, and refreshes it at
 * most once per local calendar day. UpdateListAsync checks that the user is online and when the
 * file was last written. It then refreshes the current user's token, downloads the dictionary with
 * that bearer token and serializes it to Apostille.xml in the tables directory. A token failure is
 * logged and rethrown as InvalidOperationException, while a download or write failure is only
 * logged.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Extensions;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Presentation.Abstract.DataAccess.Admin;
using CyvaTro.Presentation.Infrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace CyvaTro.Presentation.DataAccess.Admin
{
    /// Class for retrieving and writing the hague list.
    [Export(typeof(IListRetrieval))]
    public class ApostilleListRetrieval : IListRetrieval
    {
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly ICurrentUser _currentUser;
        private readonly IEventWriter _eventWriter;
        private readonly IFileLocations _fileLocations;

        [ImportingConstructor]
        public ApostilleListRetrieval( ICurrentUser currentUser, IFileLocations fileLocations, IEventWriter eventWriter, IWebsiteInfoDataAccess websiteInfo )
        {
            _currentUser = currentUser;
            _fileLocations = fileLocations;
            _eventWriter = eventWriter;
            _websiteInfo = websiteInfo;
        }
        /// Update the hague list.
        public async Task UpdateListAsync()
        {
            if ( !_currentUser.IsOnline )
            {
                return;
            }

            // A file already written today means no request is made. The check uses local time, so
            // a file written at 23:50 is fetched again just after midnight.
            if ( File.Exists( FileName ) )
            {
                if ( File.GetLastWriteTime( FileName ).Date == DateTime.Today )
                {
                    return;
                }
            }

            try
            {
                // The refresh runs first so that TokenResponse.AuthToken is current for the
                // request below; the original exception goes only to the event log.
                await _currentUser.UpdateTokenAsync();
            }
            catch (Exception exp )
            {
                _eventWriter.Write( exp );
                throw new InvalidOperationException( "Invalid User Access Token" );
            }

            try
            {
                var hagueList = await _websiteInfo.Api.WithOAuthBearerToken( _currentUser.TokenResponse.AuthToken )
                    .AppendPathSegments( "api/apostille/hague" )
                    .GetAsync()
                    .ReceiveJson<Dictionary<string, bool>>();

                // only overwrite the file if there are items to write.
                if ( hagueList.Any() )
                {
                    // An empty response keeps the old file and its old write date, so the next
                    // call downloads again.
                    File.WriteAllText( FileName, hagueList.SerializeToXml() );
                }
            }
            catch( Exception exp )
            {
                _eventWriter.Write( exp );
            }
        }

        private string FileName
        {
            get
            {
              return Path.Combine( _fileLocations.TablesDirectory, "Apostille.xml" );
            }
        }
    }
}
