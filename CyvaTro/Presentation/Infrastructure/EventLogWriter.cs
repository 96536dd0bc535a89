using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using CyvaTro.Abstract;

namespace CyvaTro.Presentation.Infrastructure
{
    /// <summary>
    /// Writes errors and notes to the Windows event log ("Application", source "CyvaTro"); elsewhere to the trace.
    /// </summary>
    [Export(typeof(IEventWriter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class EventLogWriter : IEventWriter
    {
        public const string Source = "CyvaTro";

        /// <summary>
        /// The exception message becomes the heading, and the full ToString, including the stack,
        /// becomes the body.
        /// </summary>
        public void Write(Exception ex) => Write(ex, ex.Message);

        public void Write(Exception ex, string heading, EventLogEntryType entryType = EventLogEntryType.Error) =>
            Write(ex.ToString(), heading, entryType);

        public void Write(string error) => Write(error, null);

        public void Write(string error, string heading, EventLogEntryType entryType = EventLogEntryType.Error)
        {
            // Without a heading, only the error text is written.
            var message = string.IsNullOrEmpty(heading) ? error : heading + Environment.NewLine + error;
            try
            {
                // If the write fails or the OS is not Windows, the message goes to the trace
                // instead.
                if (OperatingSystem.IsWindows())
                {
                    EventLog.WriteEntry(Source, message, entryType);
                    return;
                }
            }
            catch (Exception)
            {
                // the source may not be registered; fall back to the trace
            }
            // The entry type is prefixed, for example "Error: ...".
            Trace.WriteLine($"{entryType}: {message}");
        }
    }
}
