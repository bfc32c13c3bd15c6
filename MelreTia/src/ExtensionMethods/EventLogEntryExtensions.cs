/*
 * Returns the second non-empty CRLF-separated line of an event log message with every "Message:"
 * text removed; the message must have at least two such lines.
 */
using System;
using System.Diagnostics;


namespace MelreTia.ExtensionMethods
{
  public static class EventLogEntryExtensions
  {
    public static string MessageLine(this EventLogEntry eventLogEntry)
    {
      return eventLogEntry.Message.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries)[1].Replace("Message:", string.Empty);
    }
  }
}
