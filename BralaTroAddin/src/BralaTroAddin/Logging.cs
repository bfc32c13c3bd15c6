/*
 * Sends log entries through the Enterprise Library LogWriter and reads them back from the Windows
 * Application event log. Each entry carries the General category and event id 9007, and
 * EventLogEntries filters by that same id. Both Log overloads build their entry with Entry, and
 * Enabled only gates the write.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.VisualBasic;
using BralaTroAddin;

namespace BralaTroAddin
{
    public static class Logging
    {
        private static String[] _categories = new String[] { "General" };
        /// <summary>
        /// Shared by Entry and the EventLogEntries filter, so changing it hides entries written
        /// under the old id.
        /// </summary>
        private static int _eventId = 9007;
        private static String _logName = "Application";
        private static bool _enabled = true;
        public static bool Enabled { get => _enabled; set => _enabled = value; }

        public static void Log(SimpleLogEntry logEntry)
        {
            Log(logEntry.EventType, logEntry.Title, logEntry.Message);
        }

        public static void Log(System.Diagnostics.TraceEventType eventType, string title, string message)
        {
            LogWriter writer = EnterpriseLibraryContainer.Current.GetInstance<LogWriter>();
            // The writer is resolved from the container on every call, before Enabled is checked.
            if (_enabled) writer.Write(Entry(eventType, title, message));
        }

        public static LogEntry Entry(System.Diagnostics.TraceEventType eventType, string title, string message)
        {
            return new LogEntry()
            {
                Categories = _categories,
                EventId = _eventId,
                Message = message,
                Severity = eventType,
                Title = title,
                TimeStamp = DateTime.Now,
            };
        }

        // http://stackoverflow.com/questions/635775/retrieving-entries-from-the-windows-application-event-log
        public static IEnumerable<EventLogEntry> EventLogEntries
        {
            get
            {
                EventLogEntry[] entries;
                using (var log = new EventLog(_logName))
                {
                    entries = new EventLogEntry[log.Entries.Count];
                    log.Entries.CopyTo(entries, 0);
                }
                // Entries were copied into an array, so the lazy Where still works after the
                // EventLog is disposed; it yields only entries whose InstanceId equals _eventId.
                return entries.Where(e => e.InstanceId == _eventId);
            }
        }

    }
}
