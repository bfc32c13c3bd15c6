// Stand-in for SQL Server, which can't be had here: a small TDS server on one database file. It
// answers SQL Server Browser requests for its instance (UDP 1434), takes PRELOGIN (with TLS inside
// it for encrypted connections), LOGIN7 (Windows sign-in without a check, as it stands for the
// domain too; SQL logins checked against the file's CREATE LOGIN; the one database is named after
// the file), SQL batches and RPC calls
// (sp_executesql and the file's stored procedures), and answers with result sets and errors. The
// statements run in SQLite (Mono.Data.Sqlite), translated only in the T-SQL forms the project uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public sealed class SqlServer : IDisposable
    {
        private const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04;

        private readonly SqliteConnection _database = new SqliteConnection("Data Source=:memory:");
        private readonly Dictionary<string, string> _procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly string _name;
        private readonly string _instance;
        private readonly int _port;
        private readonly X509Certificate2 _certificate;
        private readonly TcpListener _listener;
        private readonly UdpClient _browser;

        /// <summary>
        /// Serves the database file (T-SQL batches separated by GO lines) as the instance at port,
        /// with the certificate for encrypted connections, until disposed.
        /// </summary>
        public SqlServer(string databaseFile, int port, string certificateFile, string instance = "SQLEXPRESS")
        {
            _name = Path.GetFileNameWithoutExtension(databaseFile);
            _instance = instance;
            _port = port;
            _certificate = new X509Certificate2(certificateFile, "");
            _database.Open();
            Load(File.ReadAllText(databaseFile));

            _listener = new TcpListener(IPAddress.IPv6Any, port);
            _listener.Server.DualMode = true;
            _listener.Start();
            _browser = new UdpClient(AddressFamily.InterNetworkV6);
            _browser.Client.DualMode = true;
            _browser.Client.Bind(new IPEndPoint(IPAddress.IPv6Any, 1434));
            new Thread(Listen) { IsBackground = true }.Start();
            new Thread(Browse) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
            _browser.Close();
            _database.Dispose();
        }

        public static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string databaseFile = args.Length > 0 ? args[0] : Path.Combine(folder, "Northwind.sql");
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            using (new SqlServer(databaseFile, port, Path.Combine(folder, "localhost.pfx")))
            {
                Console.WriteLine("Serving {0} as .\\SQLEXPRESS at port {1}", databaseFile, port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// Keeps the procedures and logins by name and runs the other batches; then fills
        /// INFORMATION_SCHEMA's VIEWS and COLUMNS from the tables and views.
        /// </summary>
        private void Load(string script)
        {
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
            {
                // The parameter list before AS is dropped, so a parameter the caller leaves out
                // gets no default and a sent one keeps its nvarchar text, where SQL Server applies
                // the declared default and type.
                Match procedure = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\S+)[^\n]*?\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                Match login = Regex.Match(batch, @"^\s*CREATE\s+LOGIN\s+(\S+)\s+WITH\s+PASSWORD\s*=\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
                if (procedure.Success)
                    _procedures[Unquote(procedure.Groups[1].Value)] = procedure.Groups[2].Value;
                else if (login.Success)
                    _logins[Unquote(login.Groups[1].Value)] = login.Groups[2].Value.Replace("''", "'");
                else
                    using (var command = new SqliteCommand(Translate(batch), _database))
                        command.ExecuteNonQuery();
            }

            // Only VIEWS and COLUMNS exist here, each with a few of SQL Server's columns, and
            // TABLE_SCHEMA is always dbo; TABLES, ROUTINES and the other INFORMATION_SCHEMA views
            // are absent.
            Execute("ATTACH DATABASE ':memory:' AS INFORMATION_SCHEMA");
            Execute("CREATE TABLE INFORMATION_SCHEMA.VIEWS (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME)");
            Execute("CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE)");
            foreach (object[] table in Query("SELECT name, type FROM main.sqlite_master WHERE type IN ('table', 'view') ORDER BY name"))
            {
                if ((string)table[1] == "view")
                    Execute("INSERT INTO INFORMATION_SCHEMA.VIEWS VALUES (@0, 'dbo', @1)", _name, table[0]);
                foreach (object[] column in Query("PRAGMA main.table_info(\"" + ((string)table[0]).Replace("\"", "\"\"") + "\")"))
                    Execute("INSERT INTO INFORMATION_SCHEMA.COLUMNS VALUES (@0, 'dbo', @1, @2, @3, @4)", _name, table[0], column[1], Convert.ToInt32(column[0]) + 1,
                        ((string)column[2]).Split('(')[0].Trim().ToLowerInvariant());
            }
        }

        private void Execute(string sql, params object[] values)
        {
            using (SqliteCommand command = Command(sql, values))
                command.ExecuteNonQuery();
        }

        private List<object[]> Query(string sql)
        {
            var rows = new List<object[]>();
            using (SqliteCommand command = Command(sql))
            using (SqliteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            return rows;
        }

        private SqliteCommand Command(string sql, params object[] values)
        {
            var command = new SqliteCommand(sql, _database);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@" + i, values[i]);
            return command;
        }

        private static string Unquote(string name)
        {
            return Regex.Replace(name, @"^(?:\[?dbo\]?\.)|[\[\]]", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// T-SQL to SQLite: [bracketed] names become "quoted" ones, dbo. goes, N'' strings lose
        /// their N, and + beside a string literal concatenates (||). Parameters stay @name.
        /// </summary>
        public static string Translate(string sql)
        {
            return Regex.Replace(sql, @"(?<str>(?:\bN)?'(?:[^']|'')*')|(?<dbo>(?:\bdbo|\[dbo\])\s*\.\s*)|(?<name>\[(?:[^\]]|\]\])*\])|(?<plus>\+)", m =>
            {
                if (m.Groups["str"].Success)
                    return m.Value.TrimStart('N', 'n');
                if (m.Groups["dbo"].Success)
                    return "";
                if (m.Groups["name"].Success)
                    return "\"" + m.Value.Substring(1, m.Value.Length - 2).Replace("]]", "]").Replace("\"", "\"\"") + "\"";
                bool concatenates = sql.Substring(0, m.Index).TrimEnd().EndsWith("'") || Regex.IsMatch(sql.Substring(m.Index + 1), @"^\s*N?'");
                return concatenates ? "||" : "+";
            }, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// SQL Server Browser: a request for this instance (0x04 and its name) or for all (0x03)
        /// gets the instance's TCP port.
        /// </summary>
        private void Browse()
        {
            while (true)
            {
                var client = new IPEndPoint(IPAddress.IPv6Any, 0);
                byte[] request;
                try
                {
                    request = _browser.Receive(ref client);
                }
                catch (Exception)
                {
                    return;
                }
                // Broadcast requests (0x02) get no answer here, though SQL Server Browser answers
                // them.
                if (request.Length == 0 || !(request[0] == 0x03 || request[0] == 0x04 &&
                    Encoding.ASCII.GetString(request, 1, request.Length - 1).TrimEnd('\0').Equals(_instance, StringComparison.OrdinalIgnoreCase)))
                    continue;
                byte[] text = Encoding.ASCII.GetBytes(string.Format("ServerName;{0};InstanceName;{1};IsClustered;No;Version;15.0.2000.5;tcp;{2};;", Dns.GetHostName(), _instance, _port));
                byte[] reply = new byte[] { 0x05, (byte)text.Length, (byte)(text.Length >> 8) }.Concat(text).ToArray();
                _browser.Send(reply, reply.Length, client);
            }
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() =>
                {
                    using (client)
                    {
                        try
                        {
                            Serve(client.GetStream());
                        }
                        catch (Exception)
                        {
                            // The connection ends; the server goes on.
                        }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// One connection: PRELOGIN, TLS when the client asks for encryption, LOGIN7, then batches
        /// and RPC calls until the client goes.
        /// </summary>
        private void Serve(Stream stream)
        {
            byte type;
            byte[] message = ReadMessage(stream, out type);
            if (message == null || type != PreLogin)
                return;
            bool encrypt = false;
            for (int i = 0; message[i] != 0xFF; i += 5)
                if (message[i] == 0x01)
                    encrypt = message[message[i + 1] << 8 | message[i + 2]] % 2 == 1;
            // VERSION, ENCRYPTION (on, or not supported), INSTOPT and MARS; their data after them.
            WriteMessage(stream, new byte[]
            {
                0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
                15, 0, 0x07, 0xD0, 0, 0, (byte)(encrypt ? 1 : 2), 0, 0
            });

            // A client that sends ENCRYPT_OFF gets ENCRYPT_NOT_SUP and logs in entirely in the
            // clear, whereas SQL Server answers ENCRYPT_OFF and still encrypts the LOGIN7 packet.
            if (encrypt)
            {
                var handshake = new HandshakeStream(stream);
                var tls = new SslStream(handshake);
                tls.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                handshake.Done = true;
                stream = tls;
            }

            message = ReadMessage(stream, out type);
            if (message == null || type != Login7)
                return;
            var reply = new MemoryStream();
            string user = LoginString(message, 40);
            if ((message[25] & 0x80) == 0)
            {
                string password;
                char[] encoded = LoginString(message, 44).ToCharArray();
                for (int i = 0; i < encoded.Length; i++)
                {
                    int c = encoded[i] ^ 0xA5A5;
                    encoded[i] = (char)((c & 0x0F0F) << 4 | (c & 0xF0F0) >> 4);
                }
                if (!_logins.TryGetValue(user, out password) || password != new string(encoded))
                {
                    Error(reply, 18456, 14, "Login failed for user '" + user + "'.");
                    Done(reply, 0xFD, 0x02, 0);
                    WriteMessage(stream, reply.ToArray());
                    return;
                }
            }
            string database = LoginString(message, 68);
            if (database.Length > 0 && !database.Equals(_name, StringComparison.OrdinalIgnoreCase))
            {
                Error(reply, 4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                Done(reply, 0xFD, 0x02, 0);
                WriteMessage(stream, reply.ToArray());
                return;
            }
            Token(reply, 0xE3, w => { w.Write((byte)1); BVarChar(w, database.Length > 0 ? database : _name); BVarChar(w, "master"); });
            Token(reply, 0xE3, w => { w.Write((byte)7); w.Write((byte)5); w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); w.Write((byte)0); });
            Token(reply, 0xAD, w => { w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, "Microsoft SQL Server"); w.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });
            Done(reply, 0xFD, 0, 0);
            WriteMessage(stream, reply.ToArray());

            while ((message = ReadMessage(stream, out type)) != null)
            {
                // Other message types, such as an attention (cancel) or a transaction manager
                // request, get no reply here, though SQL Server answers both.
                if (type == SqlBatch)
                    WriteMessage(stream, Run(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message)), new Dictionary<string, object>(), false));
                else if (type == Rpc)
                    WriteMessage(stream, Call(message));
            }
        }

        /// <summary>
        /// An RPC call: sp_executesql (by name or as procedure 10) runs its first parameter with the
        /// parameters after the second; a stored procedure of the file runs with all of them.
        /// </summary>
        private byte[] Call(byte[] message)
        {
            var reader = new BinaryReader(new MemoryStream(message, Headers(message), message.Length - Headers(message)), Encoding.Unicode);
            int nameLength = reader.ReadUInt16();
            // Any other procedure ID, such as that of sp_prepexec, gives an empty name and so ends
            // in the "Could not find stored procedure" error.
            string procedure = nameLength == 0xFFFF ? (reader.ReadUInt16() == 10 ? "sp_executesql" : "") : new string(reader.ReadChars(nameLength));
            reader.ReadUInt16();
            var parameters = new List<KeyValuePair<string, object>>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string name = new string(reader.ReadChars(reader.ReadByte()));
                // The status flags are skipped, so output parameters come back with no RETURNVALUE
                // token, unlike SQL Server.
                reader.ReadByte();
                parameters.Add(new KeyValuePair<string, object>(name, Value(reader)));
            }

            string sql;
            if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                sql = (string)parameters[0].Value;
                parameters = parameters.Skip(2).ToList();
            }
            else if (!_procedures.TryGetValue(Unquote(procedure), out sql))
            {
                var reply = new MemoryStream();
                Error(reply, 2812, 16, "Could not find stored procedure '" + procedure + "'.");
                Done(reply, 0xFE, 0x02, 0);
                return reply.ToArray();
            }
            return Run(sql, parameters.ToDictionary(p => p.Key, p => p.Value), true);
        }

        /// <summary>
        /// A parameter's value: the project's parameters are strings, which the client sends as
        /// nvarchar.
        /// </summary>
        private static object Value(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            int maxLength = reader.ReadUInt16();
            if (type != 0xE7 || maxLength == 0xFFFF)
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2"));
            reader.ReadBytes(5);
            int length = reader.ReadUInt16();
            return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
        }

        /// <summary>
        /// Runs the statements and gives their result sets, or the error that ends them.
        /// </summary>
        private byte[] Run(string sql, Dictionary<string, object> parameters, bool procedure)
        {
            var reply = new MemoryStream();
            byte done = procedure ? (byte)0xFF : (byte)0xFD;
            try
            {
                // All connections share one SQLite connection under this lock, so a transaction or
                // temporary table begun by one client is seen by every other, whereas SQL Server
                // keeps these per session, and batches run one at a time.
                lock (_database)
                using (var command = new SqliteCommand(Translate(sql), _database))
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    using (SqliteDataReader reader = command.ExecuteReader())
                        do
                        {
                            long count = reader.FieldCount > 0 ? WriteResult(reply, reader) : reader.RecordsAffected;
                            Done(reply, done, 0x11, count);
                        }
                        while (reader.NextResult());
                }
            }
            catch (SqliteException e)
            {
                // Other SQLite errors, such as a constraint violation, come back as error 50000
                // with SQLite's text, whereas SQL Server gives its own number, 2627 for a
                // duplicate key for instance.
                string message = e.Message.Split('\n').Last().Trim();
                Match name = Regex.Match(message, @"^no such (table|column): (.*)$");
                Match near = Regex.Match(message, "^near \"(.*)\": syntax error$");
                if (name.Success)
                    Error(reply, name.Groups[1].Value == "table" ? 208 : 207, 16, string.Format("Invalid {0} name '{1}'.", name.Groups[1].Value == "table" ? "object" : "column", name.Groups[2].Value));
                else if (near.Success)
                    Error(reply, 102, 15, "Incorrect syntax near '" + near.Groups[1].Value + "'.");
                else
                    Error(reply, 50000, 16, message);
                Done(reply, procedure ? (byte)0xFE : (byte)0xFD, 0x02, 0);
                return reply.ToArray();
            }
            // The return status is always 0 here, whatever the procedure returns.
            if (procedure)
                Token(reply, 0x79, w => w.Write(0));
            Done(reply, procedure ? (byte)0xFE : (byte)0xFD, 0, 0);
            return reply.ToArray();
        }

        /// <summary>
        /// COLMETADATA and ROW tokens: int, bigint, float and bit columns as such, the others as
        /// nvarchar.
        /// </summary>
        private static long WriteResult(MemoryStream reply, SqliteDataReader reader)
        {
            var types = Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetFieldType(i)).ToArray();
            Token(reply, 0x81, w =>
            {
                w.Write((ushort)types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    w.Write(0);
                    w.Write((ushort)1);
                    // decimal, money and datetime columns fall through to nvarchar text, so
                    // GetDecimal or GetDateTime on them fails in the client, where SQL Server
                    // would send the typed value.
                    if (types[i] == typeof(int) || types[i] == typeof(long))
                        w.Write(new byte[] { 0x26, (byte)(types[i] == typeof(int) ? 4 : 8) });
                    else if (types[i] == typeof(double))
                        w.Write(new byte[] { 0x6D, 8 });
                    else if (types[i] == typeof(bool))
                        w.Write(new byte[] { 0x68, 1 });
                    else
                        w.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                    BVarChar(w, reader.GetName(i));
                }
            });
            long count = 0;
            for (; reader.Read(); count++)
                Token(reply, 0xD1, w =>
                {
                    for (int i = 0; i < types.Length; i++)
                    {
                        object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        if (types[i] == typeof(int) || types[i] == typeof(long) || types[i] == typeof(double) || types[i] == typeof(bool))
                        {
                            byte[] bytes = value == null ? new byte[0]
                                : types[i] == typeof(int) ? BitConverter.GetBytes(Convert.ToInt32(value))
                                : types[i] == typeof(long) ? BitConverter.GetBytes(Convert.ToInt64(value))
                                : types[i] == typeof(double) ? BitConverter.GetBytes(Convert.ToDouble(value))
                                : new[] { Convert.ToBoolean(value) ? (byte)1 : (byte)0 };
                            w.Write((byte)bytes.Length);
                            w.Write(bytes);
                        }
                        else if (value == null)
                            w.Write((ushort)0xFFFF);
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                            w.Write((ushort)text.Length);
                            w.Write(text);
                        }
                    }
                });
            return count;
        }

        private static void Token(MemoryStream reply, byte token, Action<BinaryWriter> write)
        {
            var body = new MemoryStream();
            write(new BinaryWriter(body, Encoding.Unicode));
            reply.WriteByte(token);
            // COLMETADATA and ROW carry no length; the others a two-byte one.
            if (token != 0x81 && token != 0xD1 && token != 0x79)
                reply.Write(BitConverter.GetBytes((ushort)body.Length), 0, 2);
            body.WriteTo(reply);
        }

        private static void Error(MemoryStream reply, int number, byte severity, string message)
        {
            Token(reply, 0xAA, w =>
            {
                w.Write(number);
                w.Write((byte)1);
                w.Write(severity);
                w.Write((ushort)message.Length);
                w.Write(message.ToCharArray());
                BVarChar(w, "localhost\\SQLEXPRESS");
                BVarChar(w, "");
                w.Write(1);
            });
        }

        private static void Done(MemoryStream reply, byte token, ushort status, long count)
        {
            reply.WriteByte(token);
            reply.Write(BitConverter.GetBytes(status), 0, 2);
            reply.Write(new byte[2], 0, 2);
            reply.Write(BitConverter.GetBytes(count), 0, 8);
        }

        private static void BVarChar(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(text.ToCharArray());
        }

        private static string LoginString(byte[] login, int at)
        {
            return Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, at), BitConverter.ToUInt16(login, at + 2) * 2);
        }

        /// <summary>
        /// Where a batch or RPC call starts: after ALL_HEADERS, whose first four bytes are their
        /// length.
        /// </summary>
        private static int Headers(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        /// <summary>
        /// A message of one or more packets (an eight-byte header each, the last with status bit
        /// 1); null when the client has gone.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header;
            do
            {
                header = ReadExactly(stream, 8);
                if (header == null)
                {
                    type = 0;
                    return null;
                }
                byte[] data = ReadExactly(stream, (header[2] << 8 | header[3]) - 8);
                message.Write(data, 0, data.Length);
            }
            while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    return null;
            return buffer;
        }

        private static void WriteMessage(Stream stream, byte[] message)
        {
            WritePackets(stream, Reply, message, 0, message.Length);
        }

        private static void WritePackets(Stream stream, byte type, byte[] data, int offset, int count)
        {
            byte packet = 1;
            do
            {
                // Replies always go in 4096-byte packets (4088 bytes of data plus the header),
                // whatever packet size the client asked for in LOGIN7.
                int length = Math.Min(count, 4088);
                var bytes = new byte[length + 8];
                bytes[0] = type;
                bytes[1] = (byte)(length == count ? 1 : 0);
                bytes[2] = (byte)((length + 8) >> 8);
                bytes[3] = (byte)(length + 8);
                bytes[6] = packet++;
                Buffer.BlockCopy(data, offset, bytes, 8, length);
                stream.Write(bytes, 0, bytes.Length);
                offset += length;
                count -= length;
            }
            while (count > 0);
            stream.Flush();
        }

        /// <summary>
        /// The TLS handshake travels in PRELOGIN packets; once Done, TLS goes over the bare stream.
        /// </summary>
        private sealed class HandshakeStream : Stream
        {
            private readonly Stream _stream;
            private int _left;

            public HandshakeStream(Stream stream)
            {
                _stream = stream;
            }

            public bool Done { get; set; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (Done)
                    return _stream.Read(buffer, offset, count);
                if (_left == 0)
                {
                    byte[] header = ReadExactly(_stream, 8);
                    if (header == null)
                        return 0;
                    _left = (header[2] << 8 | header[3]) - 8;
                }
                int read = _stream.Read(buffer, offset, Math.Min(count, _left));
                _left -= read;
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (Done)
                    _stream.Write(buffer, offset, count);
                else
                    WritePackets(_stream, PreLogin, buffer, offset, count);
            }

            public override void Flush()
            {
                _stream.Flush();
            }

            public override bool CanRead { get { return true; } }
            public override bool CanWrite { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
