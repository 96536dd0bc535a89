/*
 * Returned after a login: the user name, a token, and whether the user has a signature along with
 * its optional data.
 */
using CyvaTro.Contracts.Models.Technician;

namespace CyvaTro.Contracts.Models
{
    public class LoginResult
    {
        public string? UserName { get; set; }
        public string? Token { get; set; }
        public bool HasSignature { get; set; }
        public SignatureData? SignatureData { get; set; }
    }
}
