// Stand-in for Microsoft.Practices.EnterpriseLibrary.Common and .Logging (Enterprise Library),
// which no package registry serves: the container gives a LogWriter that writes each LogEntry to
// the event log "Application", the entry's EventId as the instance id and its message laid out as
// the text formatter lays it out, a "Timestamp:", a "Message:" and a "Category:" line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public sealed class EnterpriseLibraryContainer
    {
        private static readonly EnterpriseLibraryContainer _current = new EnterpriseLibraryContainer();

        public static EnterpriseLibraryContainer Current
        {
            get { return _current; }
        }

        public T GetInstance<T>()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public ICollection<string> Categories { get; set; }
        public int EventId { get; set; }
        public string Message { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    public class LogWriter
    {
        private const string Source = "Enterprise Library Logging";
        private const string LogName = "Application";

        internal LogWriter()
        {
        }

        public void Write(LogEntry log)
        {
            if (!EventLog.SourceExists(Source))
                EventLog.CreateEventSource(Source, LogName);
            string message = string.Format(CultureInfo.InvariantCulture, "Timestamp: {0}\r\nMessage: {1}\r\nCategory: {2}",
                log.TimeStamp, log.Message, string.Join(", ", log.Categories));
            EventLogEntryType type = log.Severity <= TraceEventType.Error ? EventLogEntryType.Error
                : log.Severity == TraceEventType.Warning ? EventLogEntryType.Warning
                : EventLogEntryType.Information;
            EventLog.WriteEntry(Source, message, type, log.EventId);
        }
    }
}
