// Stand-in for Microsoft Access's DAO (Microsoft.Office.Interop.Access.Dao), which can't be had
// here: the current database, whose recordsets are read from SQLite.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Microsoft.Office.Interop.Access.Dao
{
    public class Database
    {
        private readonly Application _application;

        internal Database(Application application)
        {
            _application = application;
        }

        public string Name
        {
            get { return _application.CurrentProject.FullName; }
        }

        public Recordset OpenRecordset(string Name)
        {
            return new Recordset(_application.Connection, Name);
        }
    }

    /// <summary>
    /// A recordset on its first record; with no record, reading a field fails as it does in DAO.
    /// </summary>
    public class Recordset
    {
        internal Recordset(SqliteConnection connection, string sql)
        {
            Dictionary<string, object> record = null;
            using (var command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    record = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        record[reader.GetName(i)] = reader.GetValue(i);
                }
            }
            Fields = new Fields(record);
        }

        public Fields Fields { get; private set; }

        /// <summary>
        /// Does nothing here, so Fields stay readable afterwards; DAO allows no use of a closed
        /// recordset.
        /// </summary>
        public void Close()
        {
        }
    }

    public class Fields
    {
        private readonly Dictionary<string, object> _record;

        internal Fields(Dictionary<string, object> record)
        {
            _record = record;
        }

        public Field this[object Item]
        {
            get
            {
                if (_record == null)
                    throw new InvalidOperationException("No current record.");
                // Only a field name works here: an ordinal index, which DAO also takes, fails the
                // string cast.
                return new Field(_record[(string)Item]);
            }
        }
    }

    public class Field
    {
        internal Field(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
