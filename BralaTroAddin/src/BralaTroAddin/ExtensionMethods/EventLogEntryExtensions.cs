/*
 * Returns the second non-empty CRLF-separated line of an event message with "Message:" removed;
 * with fewer than two such lines, indexing throws.
 */
using System;
using System.Diagnostics;

namespace BralaTroAddin.ExtensionMethods
{
    public static class EventLogEntryExtensions
    {
        public static string MessageLine(this EventLogEntry eventLogEntry)
        {
            return eventLogEntry.Message
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)[1]
                .Replace("Message:", string.Empty);
        }
    }
}
