/*
 * Reports a new PrintRequestStatus for one print request, identified by its Guid, with an optional
 * message.
 */
using CyvaTro.Contracts.Enums;
using System;

namespace CyvaTro.Contracts.Models.Printing.PrintRequests
{
    public class PrintRequestStatusUpdate
    {
        public Guid PrintRequestId { get; set; }
        public PrintRequestStatus PrintRequestStatus { get; set; }
        public string? Message { get; set; }
    }
}
