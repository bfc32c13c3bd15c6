using System;
using System.IO;

namespace BralaTro.Tests
{
    /// <summary>
    /// The SQL Server stand-in on the sample Northwind database, as .\SQLEXPRESS, started once for
    /// all tests that need it.
    /// </summary>
    public static class Sql
    {
        public const string DataSource = @".\SQLExpress";

        private static readonly Lazy<SqlServer.SqlServer> _server = new Lazy<SqlServer.SqlServer>(() =>
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            return new SqlServer.SqlServer(Path.Combine(folder, "Northwind.sql"), 1433, Path.Combine(folder, "localhost.pfx"));
        });

        public static void Start()
        {
            GC.KeepAlive(_server.Value);
        }
    }
}
