/*
 * Downloads, stores and verifies a signed XML license, and fetches a station record from the
 * website API. UpdateLicenseAsync gets the license text for a serial number and writes it to the
 * application directory. Initialize and Validate both go through OpenLicense, which rejects a file
 * last written more than seven days ago and checks its single XML signature against the RSA key in
 * the enrollment directory's certificate. Validate then matches the license serial number and
 * copies its machine number into the administration settings, so UpdateLicenseAsync must succeed
 * at least weekly for validation to keep passing.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Flurl;
using Flurl.Http;
using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Abstract;
using System.Security.Cryptography.Xml;
using System.Threading.Tasks;
using System.Xml;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.Integration.Common.Extensions;

namespace CyvaTro.Fingerprint.Services
{
    [Export(typeof(ILicenseService))]
    class LicenseService : ILicenseService
    {
        /// <summary>
        /// Supplies the base Api URL that the license and station path segments are appended to.
        /// </summary>
        private readonly IWebsiteInfoDataAccess _websiteInfo;
        private readonly IFileLocations _fileLocations;
        /// <summary>
        /// Receives the Location taken from a validated license; Validate saves it when it changes.
        /// </summary>
        private readonly CyvaTro.Models.AdministrationSettings _administrationSettings;

        [ImportingConstructor]
        public LicenseService(IFileLocations fileLocations, CyvaTro.Models.AdministrationSettings administrationSettings, IWebsiteInfoDataAccess websiteInfo)
        {
            _fileLocations = fileLocations;
            _administrationSettings = administrationSettings;
            _websiteInfo = websiteInfo;
        }

        /// <summary>
        ///     Gets the license from the web (if connected) and stores in application directory
        /// </summary>
        public async Task UpdateLicenseAsync(string serialNo)
        {
            try
            {
                // This will throw a cryptic exception if not connected to the internet
                var license =  await _websiteInfo.Api
                    .AppendPathSegments("api", "license", serialNo)
                    .GetStringAsync();

                // An empty body leaves any existing license file untouched.
                if (string.IsNullOrEmpty(license))
                    return;

                var finalLicense = license;

                // When SOAP converted to XML, the result is a string that is XML encoded. Decode it by reloading into a document.
                if (license.TrimStart().StartsWith("<string"))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(license);

                    // already a string, so just convert back.
                    finalLicense = (doc.InnerText);
                }

                File.Delete(LicenseFile);

                // Writing renews the file's last write time, which restarts the seven-day window
                // that OpenLicense checks.
                await File.WriteAllTextAsync(LicenseFile, finalLicense);
            }
            catch (Flurl.Http.FlurlHttpException exception)
            {
                // With no HTTP response, for example with no connection, the failure is swallowed
                // and the previous license file stays in place. An error response from the server
                // becomes a LicenseException carrying the response's error text.
                if (exception.Call.HttpResponseMessage == null)
                    return;

                throw new Exceptions.LicenseException(await exception.GetResponseErrorAsync());
            }
        }        

        public async Task<CyvaTro.Models.Station?> GetStationAsync(string serialNo)
        {
            try
            {
                // This will throw a cryptic exception if not connected to the internet
                return await _websiteInfo.Api
                    .AppendPathSegments("api", "station", serialNo)
                    .GetJsonAsync<CyvaTro.Models.Station>();
            }

            catch (Exception)
            {
                // Every failure, whether offline, an HTTP error or unreadable JSON, returns null,
                // so callers cannot tell these cases apart.
                return null;
            }
        }

        /// <summary>
        ///     Reads the public key certificate from the enrollment directory.
        /// </summary>
        /// <returns>The public key.</returns>
        private RSA GetPublicKey()
        {
            if (!File.Exists(CertificateFile))
                throw new Exceptions.LicenseException("The certificate file wasn't found at " + CertificateFile);

            var cert = X509CertificateLoader.LoadCertificateFromFile(CertificateFile);
            
            // GetRSAPublicKey yields null when the certificate holds no RSA key, and OpenLicense
            // turns that into a LicenseException.
            return cert.PublicKey.GetRSAPublicKey();
        }

        public void Initialize()
        {
            // Called only for its exceptions: the verified document is discarded, so a stale,
            // unsigned or altered license stops initialization.
            OpenLicense();            
        }

        /// <summary>
        /// Returns the verified document or throws LicenseException. PreserveWhitespace must stay
        /// true because the signed digest covers the original whitespace, and normalizing it would
        /// make CheckSignature fail.
        /// </summary>
        private XmlDocument OpenLicense()
        {
            // Create a new XmlDocument object.
            var xmlDocument = new XmlDocument
            {
                PreserveWhitespace = true
            };

            // A missing file gets an early default time from File.GetLastWriteTimeUtc, so it is
            // reported as expired before Load is reached.
            var filedate = File.GetLastWriteTimeUtc(LicenseFile);

            var now = DateTime.UtcNow;
            // plusSeven holds the time seven days ago; a file written eight days ago is older than
            // that and is rejected.
            var plusSeven = now.AddDays(-7);


            if (filedate < plusSeven)
            {
                throw new Exceptions.LicenseException("License file is expired.");
            }

            // Load the passed XML file into the document.
            xmlDocument.Load(LicenseFile);

            var signedXml = new SignedXml(xmlDocument);

            // Exactly one Signature element anywhere in the document is accepted; zero or several
            // are rejected.
            var nodeList = xmlDocument.GetElementsByTagName("Signature");

            if (nodeList.Count <= 0)
            {
                throw new Exceptions.LicenseException("Verification failed: No Signature was found in the document.");
            }

            if (nodeList.Count >= 2)
            {
                throw new Exceptions.LicenseException("Verification failed: More that one signature was found for the document.");
            }

            // Load the first <signature> node.  
            signedXml.LoadXml((XmlElement)nodeList[0]!);

            var key = GetPublicKey();
            if (key == null)
                throw new Exceptions.LicenseException("Verification failed: No public key.");

            // Check the signature and return the result.
            if (!signedXml.CheckSignature(key))
            {
                throw new Exceptions.LicenseException("The information contained in the license file has been changed and is no longer valid.");
            }

            return xmlDocument;
        }

        public void Validate(string serialNo)
        {
            var xmlDocument = OpenLicense();            

            // Expects a root element named root with serialNo and machineNo children; the serial
            // comparison is exact and case-sensitive.
            var root = xmlDocument["root"];
            if (root == null)
                throw new Exceptions.LicenseException("The license file is not formatted properly");
            
            var serialNoNode = root["serialNo"];
            if (serialNoNode == null)
                throw new Exceptions.LicenseException("The license file does not have a 'serialNo' element.");

            if (serialNoNode.InnerText != serialNo)
                throw new Exceptions.LicenseException("The license file does not match this scanner");

            var locationNode = root["machineNo"];

            if (string.IsNullOrEmpty(locationNode?.InnerText))
                throw new Exceptions.LicenseException("The location is missing from the license.");

            // Settings are written only when the machine number differs, so repeated validation
            // does not resave unchanged settings.
            if (_administrationSettings.Location == locationNode.InnerText)
                return;
            
            _administrationSettings.Location = locationNode.InnerText;
            _administrationSettings.Save();
        }

        private string LicenseFile => Path.Combine(_fileLocations.ApplicationDirectory, "CyvaTro.lic");

        private string CertificateFile => Path.Combine(_fileLocations.EnrollmentDirectory, "CyvaTro License.cer");
    }
}
