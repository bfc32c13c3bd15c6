using System;
using System.IO;
using BralaTroAddin;

namespace BralaTro.Tests
{
    /// <summary>
    /// Access (the host stand-in) with the add-in loaded, once for all tests, on the sample
    /// database beside the tests.
    /// </summary>
    public static class Access
    {
        private static readonly Lazy<AccessHost.AccessHost> _host = new Lazy<AccessHost.AccessHost>(() =>
        {
            AccessHost.AccessHost host = AccessHost.AccessHost.Start("BralaTroAddin.Connect");
            ThisDatabase.Configuration.DatabasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Dashboard.sql");
            return host;
        });

        public static AccessHost.AccessHost Host
        {
            get { return _host.Value; }
        }

        /// <summary>
        /// Runs a command and gives its output.
        /// </summary>
        public static string Run(string command)
        {
            return Host.Send(command).Result;
        }

        /// <summary>
        /// Runs a command that opens a dialog, and gives what the open windows show then; the
        /// dialog is closed again.
        /// </summary>
        public static string Dialog(string command)
        {
            Host.Send(command).Wait(1000);
            string windows = Run("windows");
            Run("dismiss");
            return windows;
        }
    }
}
