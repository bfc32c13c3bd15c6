/*
 * Holds a log entry's title, message and System.Diagnostics trace event type as plain settable
 * properties.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace BralaTroAddin
{
    public class SimpleLogEntry
    {
        public string Title { get; set; }
        public string Message { get; set; }

        public System.Diagnostics.TraceEventType EventType { get; set; }
    }
}
