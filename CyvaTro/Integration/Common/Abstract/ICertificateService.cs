/*
 * Contract for fetching a certificate or its RSA public key from an X509Store by thumbprint; Get's
 * verify flag defaults to true.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CyvaTro.Integration.Common.Abstract
{
    public interface ICertificateService
    {
        X509Certificate2 Get(X509Store store, string thumbprint, bool verify = true);
        RSA GetPublicKey(X509Store store, string thumbprint);
    }
}
