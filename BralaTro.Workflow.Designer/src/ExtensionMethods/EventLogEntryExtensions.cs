/*
 * Takes the second non-empty CRLF-separated line of an event log entry's message and strips every
 * "Message:" text from it.
 */
using System.Diagnostics;

namespace BralaTro.ExtensionMethods 
{
    public static class EventLogEntryExtensions
    {
        public static string MessageLine(this EventLogEntry eventLogEntry)
        {
            return eventLogEntry.Message.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)[1].Replace("Message:", string.Empty);
        }
    }
}
