/*
 * Declares logging of exceptions or message strings, each optionally with a heading and an
 * EventLogEntryType that defaults to Error.
 */
using System;
using System.Diagnostics;

namespace CyvaTro.Abstract;

public interface IEventWriter
{
    // Write exceptions
    void Write(Exception ex);
    void Write(Exception ex, string heading, EventLogEntryType entryType = EventLogEntryType.Error);

    // Write strings
    void Write(string error);
    void Write(string error, string heading, EventLogEntryType entryType = EventLogEntryType.Error);
}
