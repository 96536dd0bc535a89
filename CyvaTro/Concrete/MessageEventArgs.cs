/*
 * Event arguments carrying a message string, settable after construction.
 */
using System;

namespace CyvaTro.Concrete;

public class MessageEventArgs(string message) : EventArgs
{
    public string Message { get; set; } = message;
}
