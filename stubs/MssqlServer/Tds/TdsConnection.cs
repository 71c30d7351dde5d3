// Stand-in for SQL Server: one client connection speaking TDS 7.4 (PRELOGIN without encryption,
// LOGIN7 with SQL Server authentication, SQL batches, RPC, attention) on top of ISqlEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace MssqlServer.Tds
{
    /// <summary>
    /// Serves one client socket the way SQL Server would over TDS. Run reads whole messages: the
    /// first ones must be PRELOGIN and LOGIN7, which check the configured login and open an engine
    /// session. Later batches, RPCs and attentions run on the shared engine under a lock and are
    /// answered with token streams cut into packets. Unlike SQL Server, it offers no TLS, no MARS
    /// and no Windows authentication, accepts RPCs only without parameters, and reports itself as
    /// version 11.0.3000.
    /// </summary>
    internal sealed class TdsConnection
    {
        private const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly ISqlEngine _engine;
        private readonly string _login;
        private readonly string _password;
        private readonly int _spid;
        private int _packetSize = 4096;
        private Session _session;
        private int _lastDoneStatus;
        private int _lastDoneEnd;

        public TdsConnection(TcpClient client, ISqlEngine engine, string login, string password, int spid)
        {
            (_client, _stream, _engine, _login, _password, _spid) = (client, client.GetStream(), engine, login, password, spid);
        }

        /// <summary>Serves requests until the client goes away or sends something malformed.</summary>
        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] payload) && Handle(type, status, payload))
                {
                }
            }
            catch (Exception e) when (!(e is IOException || e is ObjectDisposedException))
            {
                Console.Error.WriteLine($"spid {_spid}: connection dropped: {e.Message}");
            }
            catch (Exception)
            {
                // The client has gone.
            }
            finally
            {
                if (_session != null)
                {
                    Locked(() => _engine.CloseSession(_session));
                }
                _client.Close();
            }
        }

        /// <summary>Engine calls are serialised, whatever the engine does itself.</summary>
        private T Locked<T>(Func<T> action)
        {
            lock (_engine)
            {
                return action();
            }
        }

        private void Locked(Action action) => Locked(() => { action(); return 0; });

        private bool Handle(byte type, byte status, byte[] payload)
        {
            if (_session == null)
            {
                return type == 0x12 ? PreLogin(payload)
                    : type == 0x10 ? Login(payload)
                    : throw new TdsProtocolException($"packet type {type} before login");
            }
            var w = new TdsWriter();
            _lastDoneEnd = -1;
            try
            {
                if ((status & 0x18) != 0)
                {
                    // RESETCONNECTION / RESETCONNECTIONSKIPTRAN: a pooled connection is reused.
                    Locked(() => _engine.ResetSession(_session));
                }
                if (type == 0x01)
                {
                    var r = new TdsReader(payload);
                    r.SkipAllHeaders();
                    string sql = r.Chars(r.Remaining / 2);
                    WriteItems(w, Execute(() => _engine.ExecuteBatch(_session, sql)), 0xFD);
                }
                else if (type == 0x03)
                {
                    foreach (string name in ReadRpc(payload))
                    {
                        // Statements inside a procedure end with DONEINPROC; RETURNSTATUS and DONEPROC close it.
                        bool error = WriteItems(w, Execute(() => _engine.ExecuteRpc(_session, name)), 0xFF);
                        // RETURNSTATUS is always 0 here, whereas SQL Server sends the value the
                        // procedure returned.
                        w.Byte(0x79);
                        w.Int(0);
                        Done(w, 0xFE, DoneMore | (error ? DoneError : 0), 0, null);
                    }
                }
                else if (type == 0x06)
                {
                    // Attention is only acknowledged. Messages are read and answered one at a
                    // time, so the batch it would cancel has already been answered in full.
                    Done(w, 0xFD, DoneAttn, 0, null);
                }
                else
                {
                    // SQL Server handles transaction manager requests, which SqlClient sends for
                    // SqlConnection.BeginTransaction, commit and rollback; here they come back to
                    // the client as an error message.
                    throw type == 0x0E ? new NotSupportedException("Transaction manager requests are not supported by the stand-in.")
                        : new TdsProtocolException($"unexpected packet type {type}");
                }
            }
            catch (Exception e) when (!(e is TdsProtocolException))
            {
                w = new TdsWriter();
                Error(w, Internal(e));
                Done(w, 0xFD, DoneError, 0, null);
            }
            if (_lastDoneEnd != w.Length)
            {
                Done(w, 0xFD, 0, 0, null);
            }
            // The response's last DONE ends it: no DONE_MORE.
            w.PatchUShort(_lastDoneStatus, w.UShortAt(_lastDoneStatus) & ~DoneMore);
            Send(w);
            return true;
        }

        // ---- Framing ----

        /// <summary>Reads one message (packets up to EOM); false when the client has closed.</summary>
        private bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            payload = null;
            for (bool first = true; ; first = false)
            {
                if (_stream.ReadAtLeast(header, 8, false) < 8)
                {
                    return first ? false : throw new IOException("connection closed");
                }
                int length = (header[2] << 8) | header[3];
                if (length < 8)
                {
                    throw new TdsProtocolException("bad packet length");
                }
                if (first)
                {
                    (type, status) = (header[0], header[1]);
                }
                var data = new byte[length - 8];
                _stream.ReadExactly(data);
                message.Write(data);
                if ((header[1] & 0x01) != 0)
                {
                    payload = message.ToArray();
                    return true;
                }
            }
        }

        /// <summary>Sends a tabular response, split into packets of the negotiated size.</summary>
        private void Send(TdsWriter w)
        {
            var packet = new byte[_packetSize];
            byte id = 1;
            int pos = 0;
            do
            {
                int n = Math.Min(_packetSize - 8, w.Length - pos);
                byte[] header = { 0x04, (byte)(pos + n == w.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(_spid >> 8), (byte)_spid, id++, 0 };
                header.CopyTo(packet, 0);
                Buffer.BlockCopy(w.Buffer, pos, packet, 8, n);
                _stream.Write(packet, 0, n + 8);
                pos += n;
            }
            while (pos < w.Length);
        }

        // ---- PRELOGIN and LOGIN7 ----

        private bool PreLogin(byte[] p)
        {
            int clientEncryption = 0;
            for (int i = 0; i + 5 <= p.Length && p[i] != 0xFF; i += 5)
            {
                int offset = (p[i + 1] << 8) | p[i + 2];
                if (p[i] == 0x01 && offset < p.Length)
                {
                    clientEncryption = p[offset];
                }
            }
            // VERSION 11.0.3000, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT ok, THREADID, MARS off.
            byte[][] data = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, BitConverter.GetBytes(_spid), new byte[] { 0 } };
            var w = new TdsWriter();
            int at = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Bytes(new byte[] { (byte)i, (byte)(at >> 8), (byte)at, 0, (byte)data[i].Length });
                at += data[i].Length;
            }
            w.Byte(0xFF);
            Array.ForEach(data, w.Bytes);
            Send(w);
            // ENCRYPT_ON or ENCRYPT_REQ: the client wants TLS, which the stand-in does not offer.
            return clientEncryption != 1 && clientEncryption != 3;
        }

        private bool Login(byte[] p)
        {
            if (p.Length < 94)
            {
                throw new TdsProtocolException("short LOGIN7");
            }
            string user = LoginField(p, 40, false);
            string database = LoginField(p, 68, false);
            var w = new TdsWriter();
            string failure = $"Login failed for user '{user}'.";
            // A LOGIN7 asking for integrated security is always refused, where SQL Server would
            // start Windows authentication.
            if ((p[25] & 0x80) != 0)
            {
                Error(w, 18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.");
            }
            else if (!string.Equals(user, _login, StringComparison.OrdinalIgnoreCase) || LoginField(p, 44, true) != _password)
            {
                Error(w, 18456, 14, failure);
            }
            else if (database.Length > 0 && !Locked(() => _engine.DatabaseExists(database)))
            {
                Error(w, 4060, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
                Error(w, 18456, 14, failure);
            }
            else
            {
                _session = Locked(() => _engine.OpenSession(database.Length == 0 ? "master" : database));
            }
            if (_session == null)
            {
                Done(w, 0xFD, DoneError, 0, null);
                Send(w);
                return false;
            }

            int requested = BitConverter.ToInt32(p, 8);
            int packetSize = requested == 0 ? 4096 : Math.Clamp(requested, 512, 32767);
            EnvChange(w, 1, _session.Database, "master");
            w.Byte(0xE3);
            w.UShort(8);
            w.Bytes(new byte[] { 7, 5 });
            w.Bytes(ColumnFormat.Collation);
            w.Byte(0);
            EnvChange(w, 2, "us_english", "");
            w.Byte(0xAD);
            int start = w.BeginLength();
            // TDS 7.4 and version 11.0.3000 are sent whatever the client asked for.
            w.Bytes(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 }); // interface SQL, TDS 7.4
            w.VarChar("Microsoft SQL Server");
            w.Bytes(new byte[] { 11, 0, 0x0B, 0xB8 });
            w.EndLength(start);
            EnvChange(w, 4, packetSize.ToString(), "4096");
            if ((p[27] & 0x10) != 0)
            {
                // The client sent FEATUREEXT; none is supported, so the ack holds only its terminator.
                w.Bytes(new byte[] { 0xAE, 0xFF });
            }
            Done(w, 0xFD, 0, 0, null);
            Send(w);
            _packetSize = packetSize;
            return true;
        }

        /// <summary>A LOGIN7 string given by its offset/length pair; the password is unscrambled.</summary>
        private static string LoginField(byte[] p, int at, bool password)
        {
            int offset = BitConverter.ToUInt16(p, at);
            int bytes = BitConverter.ToUInt16(p, at + 2) * 2;
            if (offset + bytes > p.Length)
            {
                throw new TdsProtocolException("bad LOGIN7 field");
            }
            byte[] text = p[offset..(offset + bytes)];
            for (int i = 0; password && i < bytes; i++)
            {
                int b = text[i] ^ 0xA5;
                text[i] = (byte)((b << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(text);
        }

        // ---- Requests ----

        private static List<string> ReadRpc(byte[] payload)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            var calls = new List<string>();
            while (r.Remaining > 0)
            {
                // A procedure name; a well-known procedure id (0xFFFF) is not supported.
                int nameLength = r.UShort();
                string name = nameLength != 0xFFFF ? r.Chars(nameLength)
                    : throw new NotSupportedException($"Procedure id {r.UShort()} is not supported by the stand-in.");
                r.UShort(); // option flags
                if (r.Remaining > 0 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                {
                    throw new NotSupportedException($"Parameters of {name} are not supported by the stand-in.");
                }
                calls.Add(name);
                if (r.Remaining > 0)
                {
                    r.Byte(); // batch separator
                }
            }
            return calls;
        }

        private IReadOnlyList<BatchItem> Execute(Func<IReadOnlyList<BatchItem>> run)
        {
            try
            {
                return Locked(run) ?? Array.Empty<BatchItem>();
            }
            catch (Exception e)
            {
                return new BatchItem[] { Internal(e) };
            }
        }

        private static ErrorItem Internal(Exception e)
        {
            if (!(e is NotSupportedException))
            {
                Console.Error.WriteLine("stand-in internal error: " + e);
            }
            return new ErrorItem { Number = 50000, Message = "SQL Server stand-in: " + e.Message };
        }

        // ---- Tokens ----

        /// <summary>Writes the items; every DONE gets DONE_MORE. Returns whether an error was among them.</summary>
        private bool WriteItems(TdsWriter w, IReadOnlyList<BatchItem> items, byte doneToken)
        {
            bool anyError = false;
            for (int i = 0; i < items.Count; i++)
            {
                // A DoneItem right after a result set or an error ends that same statement.
                DoneItem next = i + 1 < items.Count ? items[i + 1] as DoneItem : null;
                switch (items[i])
                {
                    case ResultSetItem rs:
                        WriteResultSet(w, rs);
                        i += next != null ? 1 : 0;
                        Done(w, doneToken, DoneMore, 0xC1, next != null ? next.Count : rs.Rows.Count);
                        break;
                    case ErrorItem error:
                        bool severe = error.Class > 10;
                        anyError |= severe;
                        Error(w, error);
                        i += next != null ? 1 : 0;
                        Done(w, doneToken, DoneMore | (severe ? DoneError : 0), 0, next?.Count);
                        break;
                    case DoneItem done:
                        Done(w, doneToken, DoneMore, 0, done.Count);
                        break;
                    case DatabaseChangedItem change:
                        EnvChange(w, 1, change.NewDatabase, change.OldDatabase);
                        break;
                }
            }
            return anyError;
        }

        /// <summary>COLMETADATA and one ROW token per row.</summary>
        private static void WriteResultSet(TdsWriter w, ResultSetItem rs)
        {
            if (rs.Columns.Count == 0)
            {
                return;
            }
            var formats = new ColumnFormat[rs.Columns.Count];
            w.Byte(0x81);
            w.UShort(formats.Length);
            for (int i = 0; i < formats.Length; i++)
            {
                ResultColumn column = rs.Columns[i];
                formats[i] = new ColumnFormat(column.Type ?? new SqlType(SqlKind.NVarChar, -1), column.Nullable, rs.Rows, i);
                w.Int(0); // user type
                w.UShort((formats[i].Nullable ? 0x01 : 0x00) | 0x08); // nullable, updatable
                formats[i].WriteTypeInfo(w);
                w.VarChar(column.Name);
            }
            foreach (object[] row in rs.Rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < formats.Length; i++)
                {
                    formats[i].WriteValue(w, row[i]);
                }
            }
        }

        /// <summary>DONE, DONEPROC or DONEINPROC; the count is sent with DONE_COUNT when known.</summary>
        private void Done(TdsWriter w, byte token, int status, int curCmd, long? count)
        {
            w.Byte(token);
            _lastDoneStatus = w.Length;
            w.UShort(status | (count.HasValue ? DoneCount : 0));
            w.UShort(curCmd);
            w.Long(count ?? 0);
            _lastDoneEnd = w.Length;
        }

        private static void Error(TdsWriter w, int number, byte cls, string message)
        {
            Error(w, new ErrorItem { Number = number, Class = cls, Message = message });
        }

        /// <summary>ERROR token, or INFO for class 10 and below.</summary>
        private static void Error(TdsWriter w, ErrorItem e)
        {
            w.Byte(e.Class > 10 ? 0xAA : 0xAB);
            int start = w.BeginLength();
            w.Int(e.Number);
            w.Byte(e.State);
            w.Byte(e.Class);
            w.VarChar(e.Message, true);
            // Every message names the server MSSQLSTANDIN and no procedure, where SQL Server gives
            // its instance name and the procedure in which the error arose.
            w.VarChar("MSSQLSTANDIN");
            w.VarChar(""); // procedure name
            w.Int(e.Line);
            w.EndLength(start);
        }

        private static void EnvChange(TdsWriter w, int type, string newValue, string oldValue)
        {
            w.Byte(0xE3);
            int start = w.BeginLength();
            w.Byte(type);
            w.VarChar(newValue);
            w.VarChar(oldValue);
            w.EndLength(start);
        }
    }
}
