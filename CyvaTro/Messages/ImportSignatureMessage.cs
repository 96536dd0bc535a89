/*
 * A message carrying the signature type chosen for an import.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Messages
{
    public class ImportSignatureMessage
    {
        public SignatureType SignatureType { get; set; }
    }
}
