/*
 * Describes one print request within a batch: the layout to use, an optional encryption IV and the
 * number of copies.
 */
using System;

namespace CyvaTro.Contracts.Models.Printing.PrintRequests
{
    public class PrintBatchItem
    {
        public Guid PrintRequestId { get; set; }
        public string? Layout { get; set; }
        public string? EncryptionIV { get; set; }
        public short Copies { get; set; }
    }
}
