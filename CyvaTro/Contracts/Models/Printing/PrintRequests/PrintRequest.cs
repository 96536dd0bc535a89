/*
 * Identifies one print request with its layout name, an optional validation file and an optional
 * encryption IV.
 */
using System;

namespace CyvaTro.Contracts.Models.Printing.PrintRequests
{
    public class PrintRequest
    {
        public Guid PrintRequestId { get; set; }
        public string? Layout { get; set; }
        public string? ValidationFile { get; set; }
        public string? EncryptionIV { get; set; }
    }
}
