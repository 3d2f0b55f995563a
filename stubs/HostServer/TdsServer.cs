// Stand-in SQL endpoint for the host stand-in: a small subset of SQL Server's TDS protocol
// (MS-TDS, version 7.4) served over a SQLite store (Mono.Data.Sqlite), just enough for the
// System.Data.SqlClient of Mono/.NET Framework. It answers pre-login without encryption, checks
// the configured SQL login (LOGIN7), runs SQL batches and sp_executesql RPCs with parameters
// (T-SQL translated to SQLite by TdsSql) and returns rows as COLMETADATA/ROW/DONE tokens.
// No MARS, no TLS, no integrated security, no bulk copy, no output parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace HostServer
{
    public class TdsServer
    {
        private readonly IPAddress _address;
        private readonly int _requestedPort;
        private TcpListener _listener;
        private Thread _acceptThread;
        private volatile bool _running;
        private readonly List<TdsSession> _sessions = new List<TdsSession>();
        private int _nextSpid = 51;

        internal string DatabasePath { get; private set; }
        internal string User { get; private set; }
        internal string Password { get; private set; }

        public TdsServer(IPAddress address, int port, string sqliteDatabasePath, string user, string password)
        {
            _address = address;
            _requestedPort = port;
            DatabasePath = sqliteDatabasePath;
            User = user ?? "";
            Password = password ?? "";
        }

        /// <summary>The bound port (the real one when 0 was asked for), or the asked port before Start.</summary>
        public int Port
        {
            get { return _listener != null ? ((IPEndPoint)_listener.LocalEndpoint).Port : _requestedPort; }
        }

        public void Start()
        {
            if (_running) return;
            _listener = new TcpListener(_address, _requestedPort);
            _listener.Start();
            _running = true;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "TdsServer accept" };
            _acceptThread.Start();
        }

        public void Stop()
        {
            if (!_running) return;
            _running = false;
            try { _listener.Stop(); } catch (SocketException) { }
            List<TdsSession> sessions;
            lock (_sessions) sessions = new List<TdsSession>(_sessions);
            foreach (TdsSession s in sessions) s.Close();
            _acceptThread.Join(2000);
        }

        private void AcceptLoop()
        {
            while (_running)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (SocketException) { break; }
                catch (ObjectDisposedException) { break; }
                TdsSession session = new TdsSession(this, client, (ushort)Interlocked.Increment(ref _nextSpid));
                lock (_sessions) _sessions.Add(session);
                new Thread(() => { session.Run(); lock (_sessions) _sessions.Remove(session); })
                { IsBackground = true, Name = "TdsServer session" }.Start();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    internal class TdsSession
    {
        private const byte PktBatch = 0x01, PktRpc = 0x03, PktReply = 0x04, PktAttention = 0x06,
            PktTransMgr = 0x0E, PktLogin7 = 0x10, PktPreLogin = 0x12;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        private const ushort ProcIdExecuteSql = 10;

        private readonly TdsServer _server;
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly ushort _spid;
        private int _packetSize = 4096;
        private byte _packetId;
        private SqliteConnection _db;
        private string _database = "master";
        private bool _noCount;

        internal TdsSession(TdsServer server, TcpClient client, ushort spid)
        {
            _server = server;
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
            _spid = spid;
        }

        internal void Close()
        {
            try { _client.Close(); } catch (Exception) { }
        }

        internal void Run()
        {
            try
            {
                byte type, status;
                byte[] payload;
                while (ReadMessage(out type, out status, out payload))
                {
                    if (type == PktPreLogin && _db == null) { SendPreLoginReply(); continue; }
                    if (type == PktLogin7 && _db == null) { if (!Login(payload)) break; continue; }
                    if (_db == null) break;
                    // Status bits 0x08 and 0x10 are the TDS reset-connection flags. This stub
                    // rolls back any open transaction for either flag, whereas SQL Server keeps
                    // the transaction when only 0x10, a reset that skips the transaction, is set.
                    if ((status & 0x18) != 0) ResetConnection();
                    switch (type)
                    {
                        case PktBatch: Batch(payload); break;
                        case PktRpc: Rpc(payload); break;
                        case PktAttention:
                            {
                                TdsWriter w = new TdsWriter();
                                w.Done(0xFD, DoneAttn, 0, 0);
                                Send(w);
                                break;
                            }
                        case PktTransMgr: TransactionRequest(payload); break;
                        default:
                            {
                                TdsWriter w = new TdsWriter();
                                w.Error(50000, 16, "Unsupported TDS packet type 0x" + type.ToString("X2"), 0);
                                w.Done(0xFD, DoneError, 0, 0);
                                Send(w);
                                break;
                            }
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                Close();
                if (_db != null) _db.Dispose();
            }
        }

        // ---- packets ----

        private bool ReadExact(byte[] buf, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = _stream.Read(buf, done, count - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        /// <summary>Reads packets up to the one marked end-of-message and joins their data.</summary>
        private bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            type = 0; status = 0; payload = null;
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                if (!ReadExact(header, 8)) return false;
                type = header[0];
                status |= header[1];
                int length = (header[2] << 8) | header[3];
                if (length < 8) return false;
                byte[] body = new byte[length - 8];
                if (!ReadExact(body, body.Length)) return false;
                data.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            payload = data.ToArray();
            return true;
        }

        private void Send(TdsWriter w)
        {
            SendMessage(PktReply, w.ToArray());
        }

        private void SendMessage(byte type, byte[] data)
        {
            int max = _packetSize - 8;
            int offset = 0;
            do
            {
                int n = Math.Min(max, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[4] = (byte)(_spid >> 8);
                packet[5] = (byte)_spid;
                packet[6] = ++_packetId;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                _stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
        }

        // ---- pre-login and login ----

        private void SendPreLoginReply()
        {
            // Options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT (instance matches), MARS (off).
            byte[][] values =
            {
                new byte[] { 12, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[] { 0x00 },
            };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            MemoryStream ms = new MemoryStream();
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                ms.WriteByte(tokens[i]);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(values[i].Length >> 8)); ms.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] v in values) ms.Write(v, 0, v.Length);
            SendMessage(PktReply, ms.ToArray());
        }

        private static string LoginString(byte[] p, int fieldOffset)
        {
            int offset = BitConverter.ToUInt16(p, fieldOffset);
            int chars = BitConverter.ToUInt16(p, fieldOffset + 2);
            if (chars == 0 || offset + chars * 2 > p.Length) return "";
            return Encoding.Unicode.GetString(p, offset, chars * 2);
        }

        /// <summary>LOGIN7: checks user and password (stored swapped nibble-wise and XORed with 0xA5).</summary>
        private bool Login(byte[] p)
        {
            TdsWriter w = new TdsWriter();
            bool integrated = p.Length > 25 && (p[25] & 0x80) != 0;
            if (p.Length < 94 || integrated)
            {
                w.Error(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.", 1);
                w.Done(0xFD, DoneError, 0, 0);
                Send(w);
                return false;
            }
            int requestedPacketSize = BitConverter.ToInt32(p, 8);
            string user = LoginString(p, 40);
            int pwOffset = BitConverter.ToUInt16(p, 44);
            int pwChars = BitConverter.ToUInt16(p, 46);
            byte[] pw = new byte[pwChars * 2];
            for (int i = 0; i < pw.Length && pwOffset + i < p.Length; i++)
            {
                int b = p[pwOffset + i] ^ 0xA5;
                pw[i] = (byte)(((b << 4) & 0xF0) | (b >> 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = LoginString(p, 68);

            if (!string.Equals(user, _server.User, StringComparison.OrdinalIgnoreCase) || password != _server.Password)
            {
                w.Error(18456, 14, "Login failed for user '" + user + "'.", 1);
                w.Done(0xFD, DoneError, 0, 0);
                Send(w);
                return false;
            }

            SqliteConnection db = new SqliteConnection("Data Source=" + _server.DatabasePath + ";Version=3;Default Timeout=10");
            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                db.Dispose();
                w.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. " + ex.Message, 1);
                w.Done(0xFD, DoneError, 0, 0);
                Send(w);
                return false;
            }
            _db = db;

            int packetSize = requestedPacketSize >= 512 && requestedPacketSize <= 32767 ? requestedPacketSize : 4096;
            // The database name from LOGIN7 is never checked. Every login opens the same SQLite
            // file and the name is only echoed in the ENVCHANGE, whereas SQL Server refuses a
            // database that does not exist with error 4060.
            if (database.Length > 0) _database = database;
            w.EnvChange(1, _database, "master");
            w.EnvChangeBytes(7, TdsWriter.Collation, new byte[0]);
            // The language is always reported as us_english, and the language field of LOGIN7 is
            // ignored, whereas SQL Server applies the language the login asks for.
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.LoginAck("TDS stand-in");
            w.Done(0xFD, 0, 0, 0);
            Send(w);
            _packetSize = packetSize;
            return true;
        }

        // ---- requests ----

        private void ResetConnection()
        {
            _noCount = false;
            RollbackIfOpen();
        }

        private void RollbackIfOpen()
        {
            try
            {
                using (SqliteCommand c = _db.CreateCommand())
                {
                    c.CommandText = "ROLLBACK";
                    c.ExecuteNonQuery();
                }
            }
            catch (SqliteException) { }
        }

        private static int SkipAllHeaders(byte[] p)
        {
            if (p.Length < 4) return 0;
            int total = BitConverter.ToInt32(p, 0);
            return total >= 4 && total <= p.Length ? total : 0;
        }

        private void Batch(byte[] p)
        {
            int start = SkipAllHeaders(p);
            string sql = Encoding.Unicode.GetString(p, start, p.Length - start);
            TdsWriter w = new TdsWriter();
            Execute(w, sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false);
            Send(w);
        }

        private void Rpc(byte[] p)
        {
            TdsWriter w = new TdsWriter();
            TdsReader r = new TdsReader(p, SkipAllHeaders(p));
            string procName = null;
            ushort procId = 0;
            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            try
            {
                ushort nameLength = r.UInt16();
                if (nameLength == 0xFFFF) procId = r.UInt16();
                else procName = r.Unicode(nameLength);
                r.UInt16(); // option flags
                while (!r.AtEnd && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                {
                    string name = r.Unicode(r.Byte());
                    r.Byte(); // status flags (output parameters are not returned)
                    args.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
                }
            }
            catch (Exception ex)
            {
                w.Error(8009, 16, "The incoming RPC request could not be read: " + ex.Message, 0);
                w.Done(0xFE, DoneError, 0, 0);
                Send(w);
                return;
            }

            // Only sp_executesql is run, matched by procedure id 10 or by name. Every other
            // procedure, including system procedures that SQL Server provides such as sp_prepexec,
            // gets error 2812 here.
            bool isExecuteSql = procId == ProcIdExecuteSql ||
                (procName != null && procName.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase));
            if (!isExecuteSql || args.Count == 0 || !(args[0].Value is string))
            {
                w.Error(2812, 16, "Could not find stored procedure '" + (procName ?? "#" + procId) + "'.", 0);
                w.Done(0xFE, DoneError, 0, 0);
                Send(w);
                return;
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // Arguments start at index 2, so the parameter declaration string in args[1] is
            // skipped. Each value keeps the type its TDS encoding gave it, whereas SQL Server
            // converts every value to the type declared in that string.
            for (int i = 2; i < args.Count; i++)
            {
                string name = args[i].Key;
                parameters[name.StartsWith("@") ? name.Substring(1) : name] = args[i].Value;
            }
            bool ok = Execute(w, (string)args[0].Value, parameters, true);
            w.ReturnStatus(ok ? 0 : 1);
            w.Done(0xFE, (ushort)(ok ? 0 : DoneError), 0, 0);
            Send(w);
        }

        private void TransactionRequest(byte[] p)
        {
            TdsWriter w = new TdsWriter();
            TdsReader r = new TdsReader(p, SkipAllHeaders(p));
            ushort request = r.UInt16();
            byte[] descriptor = BitConverter.GetBytes((long)_spid);
            // Only begin (5), commit (7) and rollback (8) are handled, and any isolation level or
            // transaction name that follows is ignored. Other requests that SQL Server accepts,
            // such as save points, fail here. Every failure is reported as error 3902 with the
            // SQLite or exception message.
            string sql = request == 5 ? "BEGIN" : request == 7 ? "COMMIT" : request == 8 ? "ROLLBACK" : null;
            try
            {
                if (sql == null) throw new NotSupportedException("Transaction manager request " + request + " is not supported.");
                using (SqliteCommand c = _db.CreateCommand())
                {
                    c.CommandText = sql;
                    c.ExecuteNonQuery();
                }
                if (request == 5) w.EnvChangeBytes(8, descriptor, new byte[0]);
                else w.EnvChangeBytes((byte)(request == 7 ? 9 : 10), new byte[0], descriptor);
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception ex)
            {
                w.Error(3902, 16, ex.Message, 0);
                w.Done(0xFD, DoneError, 0, 0);
            }
            Send(w);
        }

        /// <summary>
        /// Runs each statement of the batch; writes result sets, a DONE (or DONEINPROC) per statement
        /// and an ERROR token for the first failing statement, which ends the batch.
        /// </summary>
        private bool Execute(TdsWriter w, string sql, Dictionary<string, object> parameters, bool inProc)
        {
            byte doneToken = (byte)(inProc ? 0xFF : 0xFD);
            int lastDone = -1;
            bool ok = true;
            List<TdsStatement> statements;
            try
            {
                statements = TdsSql.Translate(sql, _spid, _database);
            }
            catch (Exception ex)
            {
                statements = new List<TdsStatement>();
                w.Error(102, 15, ex.Message, 1);
                lastDone = w.Done(doneToken, DoneError | DoneMore, 0, 0);
                ok = false;
            }
            foreach (TdsStatement st in statements)
            {
                if (st.Kind == TdsStatementKind.Ignored)
                {
                    if (st.NoCount.HasValue) _noCount = st.NoCount.Value;
                    lastDone = w.Done(doneToken, DoneMore, 0, 0);
                    continue;
                }
                if (st.Kind == TdsStatementKind.Use)
                {
                    w.EnvChange(1, st.Sql, _database);
                    _database = st.Sql;
                    lastDone = w.Done(doneToken, DoneMore, 0, 0);
                    continue;
                }
                try
                {
                    using (SqliteCommand cmd = _db.CreateCommand())
                    {
                        cmd.CommandText = st.Sql;
                        foreach (string name in st.Parameters)
                        {
                            object value;
                            if (!parameters.TryGetValue(name, out value))
                                throw new TdsSqlException(137, "Must declare the scalar variable \"@" + name + "\".");
                            cmd.Parameters.Add(new SqliteParameter("@" + name, TdsReader.ForSqlite(value)));
                        }
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.FieldCount > 0)
                            {
                                long rows = TdsResultSet.Write(w, reader);
                                lastDone = w.Done(doneToken, (ushort)(DoneMore | (_noCount ? 0 : DoneCount)), 0xC1, rows);
                            }
                            else
                            {
                                int affected = Math.Max(reader.RecordsAffected, 0);
                                bool counts = !_noCount && st.Kind == TdsStatementKind.Dml;
                                lastDone = w.Done(doneToken, (ushort)(DoneMore | (counts ? DoneCount : 0)), st.Command, counts ? affected : 0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TdsSqlException tex = ex as TdsSqlException;
                    w.Error(tex != null ? tex.Number : ErrorNumber(ex.Message), 16, ex.Message, 1);
                    lastDone = w.Done(doneToken, DoneError | DoneMore, st.Command, 0);
                    ok = false;
                    break;
                }
            }
            if (lastDone < 0) lastDone = w.Done(doneToken, DoneMore, 0, 0);
            if (!inProc) w.ClearDoneMore(lastDone);
            return ok;
        }

        /// <summary>
        /// SQL Server error numbers are inferred from the SQLite message text. For example, "no
        /// such table: X" gives 208, and anything not matched gives 50000, whereas SQL Server
        /// reports each error under its own number.
        /// </summary>
        private static int ErrorNumber(string message)
        {
            string m = message.ToLowerInvariant();
            if (m.Contains("no such table")) return 208;
            if (m.Contains("no such column")) return 207;
            if (m.Contains("syntax error")) return 102;
            if (m.Contains("unique constraint") || m.Contains("constraint failed")) return 2627;
            return 50000;
        }
    }

    internal class TdsSqlException : Exception
    {
        internal int Number { get; private set; }

        internal TdsSqlException(int number, string message) : base(message)
        {
            Number = number;
        }
    }
}
