// Part of the SQL Server stand-in: one client connection, speaking TDS 7.x to System.Data.SqlClient
// and handing each request on to MariaDB.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    // A TDS type: its token and its length, precision and scale.
    class TdsType
    {
        public byte Token;
        public int MaxLen;
        public byte Precision;
        public byte Scale;

        public TdsType(byte token, int maxLen) { Token = token; MaxLen = maxLen; }

        // Types with a two-byte length; PLP chunks instead when MaxLen is 0xFFFF.
        public bool Variable { get { return IsChars || Token == 0xA5 || Token == 0xAD; } }
        public bool IsChars { get { return Token == 0xE7 || Token == 0xEF || Token == 0xA7 || Token == 0xAF; } }
        public bool Unicode { get { return Token == 0xE7 || Token == 0xEF || Token == 0x63; } }

        public static readonly TdsType Int = new TdsType(0x26, 4);
        public static readonly TdsType BigInt = new TdsType(0x26, 8);
        public static readonly TdsType NVarCharMax = new TdsType(0xE7, 0xFFFF);
    }

    class Param
    {
        public string Name;
        public bool Output;
        public TdsType Type;
        public object Value;
    }

    class ResultSet
    {
        public string[] Names;
        public TdsType[] Types;
        public List<object[]> Rows = new List<object[]>();
    }

    class TdsSession
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        static long transactions;

        TcpClient client;
        NetworkStream stream;
        string mariaDB;
        MySqlConnection db;
        int packetSize = 4096;
        byte[] transaction = new byte[8];

        public TdsSession(TcpClient client, string mariaDB)
        {
            this.client = client;
            this.mariaDB = mariaDB;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] msg;
                while ((msg = ReadMessage(out type, out status)) != null)
                {
                    MemoryStream body = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(body, Encoding.Unicode);
                    try
                    {
                        // A pooled connection handed out again: SQL Server ends its transaction.
                        if ((status & 0x08) != 0 && db != null)
                            Exec("ROLLBACK");
                        switch (type)
                        {
                            case 0x12: PreLogin(w); break;
                            case 0x10: Login(msg, w); break;
                            case 0x01: Batch(msg, w); break;
                            case 0x03: Rpc(msg, w); break;
                            case 0x0E: TransactionRequest(msg, w); break;
                            case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
                            default: throw new NotSupportedException("TDS message type " + type);
                        }
                    }
                    catch (Exception e)
                    {
                        if (e is IOException || e is SocketException)
                            throw;
                        // Every failure becomes error 50000 (from MariaDB) or 50001 (anything
                        // else), with state 1 and class 16. SQL Server sends the number, state and
                        // severity of the actual error.
                        Error(w, e is MySqlException ? 50000 : 50001, e.Message);
                        Done(w, 0xFD, 0x02, 0, 0);
                    }
                    Send(body.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                client.Close();
                if (db != null)
                    db.Dispose();
            }
        }

        #region Messages

        byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream msg = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            do
            {
                if (!ReadFully(header, 8))
                    return null;
                type = header[0];
                status = header[1];
                int length = (header[2] << 8 | header[3]) - 8;
                byte[] data = new byte[length];
                if (!ReadFully(data, length))
                    return null;
                msg.Write(data, 0, length);
            } while ((status & 0x01) == 0);
            return msg.ToArray();
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] body)
        {
            int room = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(room, body.Length - offset);
                bool last = offset + n == body.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // Bytes 4 and 5 of the header, the SPID, stay zero here, where SQL Server puts its
                // session id.
                packet[6] = id++;
                Buffer.BlockCopy(body, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < body.Length);
        }

        void PreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off); offsets are big-endian.
            byte[][] options = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0, 1, 2, 4 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(tokens[i]);
                w.Write((byte)(offset >> 8)); w.Write((byte)offset);
                w.Write((byte)0); w.Write((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
                w.Write(option);
        }

        void Login(byte[] msg, BinaryWriter w)
        {
            int requested = BitConverter.ToInt32(msg, 8);
            // Only the database name is taken from the login record. The user name and password
            // are ignored, and MariaDB is reached with the credentials of the MariaDB setting,
            // whereas SQL Server authenticates the login.
            string database = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 68), BitConverter.ToUInt16(msg, 70) * 2);
            db = new MySqlConnection(mariaDB + ";Database=" + database + ";AllowUserVariables=true;TreatTinyAsBoolean=true;Pooling=false");
            db.Open();
            Exec("SET SESSION sql_mode = 'MSSQL'");
            EnvChange(w, 1, database, "master");
            w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7);
            w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
            // LOGINACK: the client's own TDS version, given back big-endian.
            string name = "SQL Server stand-in";
            w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            w.Write((byte)1);
            for (int i = 7; i >= 4; i--)
                w.Write(msg[i]);
            w.Write((byte)name.Length); w.Write(Encoding.Unicode.GetBytes(name));
            w.Write(new byte[] { 11, 0, 0, 0 });
            EnvChange(w, 4, requested.ToString(), packetSize.ToString());
            Done(w, 0xFD, 0, 0, 0);
            // Any requested size of 512 or more is adopted with no upper bound, unlike SQL Server,
            // which caps the packet size at 32767.
            if (requested >= 512)
                packetSize = requested;
        }

        void Batch(byte[] msg, BinaryWriter w)
        {
            int pos = BitConverter.ToInt32(msg, 0);
            string text = Encoding.Unicode.GetString(msg, pos, msg.Length - pos);
            foreach (TSql.Statement statement in TSql.Rewrite(text))
            {
                long affected;
                List<ResultSet> results = Query(statement.Sql, null, out affected);
                if (statement.Convert != null)
                    foreach (ResultSet r in results)
                        ConvertColumn(r, 0, statement.Convert);
                WriteResults(w, results, 0xFD);
                if (results.Count == 0)
                    Done(w, 0xFD, 0x11, 0xC3, Math.Max(affected, 0));
            }
            Done(w, 0xFD, 0, 0, 0);
        }

        void Rpc(byte[] msg, BinaryWriter w)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
            r.BaseStream.Position = r.ReadInt32();
            int nameLength = r.ReadUInt16();
            if (nameLength == 0xFFFF)
                throw new NotSupportedException("RPC by procedure id " + r.ReadUInt16());
            string procedure = new string(r.ReadChars(nameLength));
            r.ReadUInt16();
            List<Param> ps = new List<Param>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                Param p = new Param();
                p.Name = new string(r.ReadChars(r.ReadByte()));
                p.Output = (r.ReadByte() & 1) != 0;
                p.Type = ReadType(r);
                p.Value = ReadValue(r, p.Type);
                ps.Add(p);
            }

            List<ResultSet> results;
            Dictionary<string, object> outputs;
            if (procedure.Equals("ZenriRix_GetRecordCountFromStoredProc", StringComparison.OrdinalIgnoreCase))
                results = RecordCount(ps, out outputs);
            else
                results = Call(procedure, ps, out outputs);

            WriteResults(w, results, 0xFF);
            // The return status is always 0, whereas SQL Server reports the value the procedure
            // returned.
            w.Write((byte)0x79); w.Write(0);
            for (int i = 0; i < ps.Count; i++)
            {
                Param p = ps[i];
                if (!p.Output)
                    continue;
                object value;
                outputs.TryGetValue(Bare(p.Name), out value);
                w.Write((byte)0xAC); w.Write((ushort)i);
                w.Write((byte)p.Name.Length); w.Write(Encoding.Unicode.GetBytes(p.Name));
                w.Write((byte)1); w.Write(0); w.Write((ushort)1);
                WriteType(w, p.Type);
                WriteValue(w, p.Type, value);
            }
            Done(w, 0xFE, 0, 0, 0);
        }

        // Counts the rows of the first result set of the procedure named in @StoredProcName, called
        // with @StoredProcParams (T-SQL argument form), as SQL Server's EXEC into a table would.
        List<ResultSet> RecordCount(List<Param> ps, out Dictionary<string, object> outputs)
        {
            string name = null, args = "";
            foreach (Param p in ps)
            {
                if (Bare(p.Name).Equals("StoredProcName", StringComparison.OrdinalIgnoreCase))
                    name = System.Convert.ToString(p.Value);
                else if (Bare(p.Name).Equals("StoredProcParams", StringComparison.OrdinalIgnoreCase))
                    args = System.Convert.ToString(p.Value);
            }
            List<Param> inner = new List<Param>();
            foreach (KeyValuePair<string, object> a in TSql.Arguments(args))
                inner.Add(new Param { Name = a.Key, Value = a.Value });
            Dictionary<string, object> ignored;
            List<ResultSet> results = Call(name, inner, out ignored);
            outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            outputs["RowsCount"] = results.Count > 0 ? results[0].Rows.Count : 0;
            return new List<ResultSet>();
        }

        void TransactionRequest(byte[] msg, BinaryWriter w)
        {
            int pos = BitConverter.ToInt32(msg, 0);
            int request = BitConverter.ToUInt16(msg, pos);
            // Only begin, commit and rollback requests are handled. Others that SQL Server
            // supports, such as save transaction, fail here.
            if (request == 5)
                Begin(w);
            else if (request == 7 || request == 8)
            {
                Exec(request == 7 ? "COMMIT" : "ROLLBACK");
                w.Write((byte)0xE3); w.Write((ushort)11); w.Write((byte)(request == 7 ? 9 : 10));
                w.Write((byte)0); w.Write((byte)8); w.Write(transaction);
                // fBeginXact: a new transaction starts at once.
                int nameLength = msg[pos + 2];
                if (msg.Length > pos + 3 + nameLength * 2 && (msg[pos + 3 + nameLength * 2] & 1) != 0)
                    Begin(w);
            }
            else
                throw new NotSupportedException("Transaction request " + request);
            Done(w, 0xFD, 0, 0, 0);
        }

        void Begin(BinaryWriter w)
        {
            Exec("START TRANSACTION");
            transaction = BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref transactions));
            w.Write((byte)0xE3); w.Write((ushort)11); w.Write((byte)8);
            w.Write((byte)8); w.Write(transaction); w.Write((byte)0);
        }

        #endregion

        #region MariaDB

        void Exec(string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, db))
                cmd.ExecuteNonQuery();
        }

        List<ResultSet> Query(string sql, List<MySqlParameter> ps, out long affected)
        {
            List<ResultSet> results = new List<ResultSet>();
            using (MySqlCommand cmd = new MySqlCommand(sql, db))
            {
                cmd.CommandTimeout = 0;
                if (ps != null)
                    cmd.Parameters.AddRange(ps.ToArray());
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0)
                            continue;
                        ResultSet rs = new ResultSet();
                        rs.Names = new string[reader.FieldCount];
                        rs.Types = new TdsType[reader.FieldCount];
                        var schema = reader.GetColumnSchema();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            rs.Names[i] = reader.GetName(i);
                            rs.Types[i] = ColumnType(reader.GetFieldType(i), rs.Names[i], schema[i].NumericScale ?? 0);
                        }
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            rs.Rows.Add(row);
                        }
                        results.Add(rs);
                    } while (reader.NextResult());
                    affected = reader.RecordsAffected;
                }
            }
            return results;
        }

        // Calls a MariaDB procedure: arguments go by name to its parameters in their order (a missing
        // one is NULL), and OUT and INOUT parameters come back through session variables.
        List<ResultSet> Call(string procedure, List<Param> ps, out Dictionary<string, object> outputs)
        {
            procedure = procedure.Replace("[", "").Replace("]", "");
            if (procedure.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
                procedure = procedure.Substring(4);
            long affected;
            List<ResultSet> declared = Query("SELECT p.[PARAMETER_MODE], p.[PARAMETER_NAME] FROM information_schema.ROUTINES r" +
                " LEFT JOIN information_schema.PARAMETERS p ON p.[SPECIFIC_SCHEMA] = r.[ROUTINE_SCHEMA] AND p.[SPECIFIC_NAME] = r.[ROUTINE_NAME]" +
                " AND p.[ORDINAL_POSITION] > 0 WHERE r.[ROUTINE_SCHEMA] = DATABASE() AND r.[ROUTINE_NAME] = @name AND r.[ROUTINE_TYPE] = 'PROCEDURE'" +
                " ORDER BY p.[ORDINAL_POSITION]", new List<MySqlParameter> { new MySqlParameter("@name", procedure) }, out affected);
            if (declared[0].Rows.Count == 0)
                throw new InvalidOperationException("Could not find stored procedure '" + procedure + "'.");

            StringBuilder set = new StringBuilder(), call = new StringBuilder(), select = new StringBuilder();
            List<MySqlParameter> args = new List<MySqlParameter>();
            List<string> outNames = new List<string>();
            int n = 0;
            foreach (object[] row in declared[0].Rows)
            {
                if (row[0] == null)
                    continue;
                string mode = System.Convert.ToString(row[0]), name = System.Convert.ToString(row[1]);
                object value = null;
                // Arguments whose names match no declared parameter are silently ignored, and a
                // declared parameter with no argument gets NULL. SQL Server raises an error for an
                // unknown name and uses the default, or raises an error, for a missing argument.
                foreach (Param p in ps)
                    if (Bare(p.Name).Equals(name, StringComparison.OrdinalIgnoreCase))
                        value = p.Value;
                n++;
                args.Add(new MySqlParameter("@__p" + n, value ?? DBNull.Value));
                if (call.Length > 0)
                    call.Append(", ");
                if (mode == "IN")
                    call.Append("@__p" + n);
                else
                {
                    set.Append("SET @__o" + n + " = @__p" + n + "; ");
                    call.Append("@__o" + n);
                    select.Append(select.Length > 0 ? ", " : "SELECT ").Append("@__o" + n);
                    outNames.Add(name);
                }
            }
            if (set.Length > 0)
                Query(set.ToString(), args, out affected);
            List<ResultSet> results = Query("CALL [" + procedure + "](" + call + ")", args, out affected);
            outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (select.Length > 0)
            {
                object[] values = Query(select.ToString(), null, out affected)[0].Rows[0];
                for (int i = 0; i < outNames.Count; i++)
                    outputs[outNames[i]] = values[i];
            }
            return results;
        }

        static string Bare(string name)
        {
            return name.TrimStart('@');
        }

        // The TDS type of a MariaDB column: INT stays int, BIGINT bigint (COUNT int, as SQL Server's),
        // TINYINT(1) bit, DOUBLE float, DECIMAL decimal, DATETIME datetime, text nvarchar.
        static TdsType ColumnType(Type type, string name, int scale)
        {
            if (type == typeof(bool)) return new TdsType(0x68, 1);
            if (type == typeof(byte) || type == typeof(sbyte)) return new TdsType(0x26, 1);
            if (type == typeof(short)) return new TdsType(0x26, 2);
            if (type == typeof(int) || type == typeof(ushort)) return TdsType.Int;
            if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
                return name.StartsWith("COUNT(", StringComparison.OrdinalIgnoreCase) ? TdsType.Int : TdsType.BigInt;
            if (type == typeof(float)) return new TdsType(0x6D, 4);
            if (type == typeof(double)) return new TdsType(0x6D, 8);
            // Decimal columns always report precision 38, whereas SQL Server reports the column's
            // declared precision.
            if (type == typeof(decimal)) return new TdsType(0x6A, 17) { Precision = 38, Scale = (byte)Math.Min(scale, 38) };
            if (type == typeof(DateTime)) return new TdsType(0x6F, 8);
            if (type == typeof(Guid)) return new TdsType(0x24, 16);
            if (type == typeof(byte[])) return new TdsType(0xA5, 0xFFFF);
            // Every other type, including text columns of any declared length, is reported as
            // nvarchar(max), where SQL Server reports the column's declared type and length.
            return TdsType.NVarCharMax;
        }

        // T-SQL CONVERT(type, ...) applied to a result column.
        static void ConvertColumn(ResultSet rs, int column, string type)
        {
            switch (type)
            {
                case "int": rs.Types[column] = TdsType.Int; break;
                case "smallint": rs.Types[column] = new TdsType(0x26, 2); break;
                case "tinyint": rs.Types[column] = new TdsType(0x26, 1); break;
                case "bigint": rs.Types[column] = TdsType.BigInt; break;
                // Any other CONVERT target becomes decimal(38,0) whatever type was named, while
                // SQL Server converts to the named type.
                default: rs.Types[column] = new TdsType(0x6A, 17) { Precision = 38 }; break;
            }
        }

        #endregion

        #region Tokens

        void WriteResults(BinaryWriter w, List<ResultSet> results, byte done)
        {
            foreach (ResultSet rs in results)
            {
                w.Write((byte)0x81); w.Write((ushort)rs.Names.Length);
                for (int i = 0; i < rs.Names.Length; i++)
                {
                    w.Write(0); w.Write((ushort)0x0009);
                    WriteType(w, rs.Types[i]);
                    w.Write((byte)rs.Names[i].Length); w.Write(Encoding.Unicode.GetBytes(rs.Names[i]));
                }
                foreach (object[] row in rs.Rows)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < row.Length; i++)
                        WriteValue(w, rs.Types[i], row[i]);
                }
                Done(w, done, 0x11, 0xC1, rs.Rows.Count);
            }
        }

        static void Done(BinaryWriter w, byte token, int status, int command, long count)
        {
            w.Write(token); w.Write((ushort)status); w.Write((ushort)command); w.Write(count);
        }

        static void EnvChange(BinaryWriter w, byte type, string value, string old)
        {
            w.Write((byte)0xE3); w.Write((ushort)(3 + (value.Length + old.Length) * 2)); w.Write(type);
            w.Write((byte)value.Length); w.Write(Encoding.Unicode.GetBytes(value));
            w.Write((byte)old.Length); w.Write(Encoding.Unicode.GetBytes(old));
        }

        static void Error(BinaryWriter w, int number, string message)
        {
            string server = "stand-in";
            w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            w.Write(number); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
            w.Write((byte)server.Length); w.Write(Encoding.Unicode.GetBytes(server));
            // The procedure name is left empty and the line number is always 1, while SQL Server
            // names the procedure and line where the error arose.
            w.Write((byte)0); w.Write(1);
        }

        static TdsType ReadType(BinaryReader r)
        {
            byte token = r.ReadByte();
            switch (token)
            {
                case 0x6A: case 0x6C:
                    return new TdsType(token, r.ReadByte()) { Precision = r.ReadByte(), Scale = r.ReadByte() };
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    { TdsType t = new TdsType(token, r.ReadUInt16()); r.ReadBytes(5); return t; }
                case 0xA5: case 0xAD:
                    return new TdsType(token, r.ReadUInt16());
                case 0x23: case 0x63:
                    { TdsType t = new TdsType(token, r.ReadInt32()); r.ReadBytes(5); return t; }
                case 0x22:
                    return new TdsType(token, r.ReadInt32());
                case 0x28:
                    return new TdsType(token, 3);
                case 0x29: case 0x2A: case 0x2B:
                    return new TdsType(token, 0) { Scale = r.ReadByte() };
                default:
                    return new TdsType(token, r.ReadByte());
            }
        }

        static object ReadValue(BinaryReader r, TdsType t)
        {
            byte[] data;
            if (t.Token == 0x23 || t.Token == 0x63 || t.Token == 0x22)
            {
                int length = r.ReadInt32();
                data = length < 0 ? null : r.ReadBytes(length);
            }
            else if (t.Variable && t.MaxLen == 0xFFFF)
            {
                ulong total = r.ReadUInt64();
                if (total == ulong.MaxValue)
                    return null;
                MemoryStream plp = new MemoryStream();
                for (uint chunk; (chunk = r.ReadUInt32()) != 0;)
                    plp.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
                data = plp.ToArray();
            }
            else if (t.Variable)
            {
                int length = r.ReadUInt16();
                data = length == 0xFFFF ? null : r.ReadBytes(length);
            }
            else
            {
                int length = r.ReadByte();
                data = length == 0 ? null : r.ReadBytes(length);
            }
            if (data == null)
                return null;
            switch (t.Token)
            {
                case 0x26:
                    return data.Length == 1 ? (object)data[0] : data.Length == 2 ? (object)BitConverter.ToInt16(data, 0)
                        : data.Length == 4 ? (object)BitConverter.ToInt32(data, 0) : BitConverter.ToInt64(data, 0);
                case 0x68: return data[0] != 0;
                case 0x6D: return data.Length == 4 ? (object)BitConverter.ToSingle(data, 0) : BitConverter.ToDouble(data, 0);
                case 0x6E:
                    return data.Length == 4 ? BitConverter.ToInt32(data, 0) / 10000m
                        : ((long)BitConverter.ToInt32(data, 0) << 32 | BitConverter.ToUInt32(data, 4)) / 10000m;
                case 0x6F:
                    if (data.Length == 4)
                        return Epoch.AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2));
                    return Epoch.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) / 0.3));
                case 0x6A: case 0x6C:
                    {
                        int[] bits = new int[4];
                        for (int i = 0; i * 4 + 1 < data.Length; i++)
                            bits[i] = BitConverter.ToInt32(data, 1 + i * 4);
                        return new SqlDecimal(t.Precision, t.Scale, data[0] == 1, bits).Value;
                    }
                case 0x24: return new Guid(data).ToString();
                case 0x28: return Epoch.AddDays((data[0] | data[1] << 8 | data[2] << 16) - 693595);
                case 0xA5: case 0xAD: case 0x22: return data;
                default:
                    return t.Unicode ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
            }
        }

        static void WriteType(BinaryWriter w, TdsType t)
        {
            w.Write(t.Token);
            if (t.Token == 0x6A || t.Token == 0x6C)
            {
                w.Write((byte)t.MaxLen); w.Write(t.Precision); w.Write(t.Scale);
            }
            else if (t.IsChars)
            {
                w.Write((ushort)t.MaxLen); w.Write(Collation);
            }
            else if (t.Variable)
                w.Write((ushort)t.MaxLen);
            else
                w.Write((byte)t.MaxLen);
        }

        static void WriteValue(BinaryWriter w, TdsType t, object v)
        {
            if (v is DBNull)
                v = null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (t.Variable)
            {
                byte[] data = null;
                if (v is byte[] && t.IsChars)
                    v = Encoding.UTF8.GetString((byte[])v);
                if (v != null)
                    data = t.IsChars ? (t.Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetBytes(System.Convert.ToString(v, inv)) : (byte[])v;
                if (t.MaxLen == 0xFFFF)
                {
                    if (data == null) { w.Write(ulong.MaxValue); return; }
                    w.Write((ulong)data.Length);
                    if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                    w.Write(0);
                    return;
                }
                if (data == null) { w.Write((ushort)0xFFFF); return; }
                int length = Math.Min(data.Length, t.MaxLen);
                w.Write((ushort)length); w.Write(data, 0, length);
                return;
            }
            if (v == null)
            {
                w.Write((byte)0);
                return;
            }
            switch (t.Token)
            {
                case 0x26:
                    w.Write((byte)t.MaxLen);
                    if (t.MaxLen == 1) w.Write(System.Convert.ToByte(v, inv));
                    else if (t.MaxLen == 2) w.Write(System.Convert.ToInt16(v, inv));
                    else if (t.MaxLen == 4) w.Write(System.Convert.ToInt32(v, inv));
                    else w.Write(System.Convert.ToInt64(v, inv));
                    break;
                case 0x68:
                    w.Write((byte)1);
                    w.Write((byte)(v is string ? ((string)v != "0" && (string)v != "" ? 1 : 0) : System.Convert.ToBoolean(v, inv) ? 1 : 0));
                    break;
                case 0x6D:
                    w.Write((byte)t.MaxLen);
                    if (t.MaxLen == 4) w.Write(System.Convert.ToSingle(v, inv)); else w.Write(System.Convert.ToDouble(v, inv));
                    break;
                case 0x6E:
                    {
                        long money = (long)(System.Convert.ToDecimal(v, inv) * 10000m);
                        w.Write((byte)t.MaxLen);
                        if (t.MaxLen == 4) w.Write((int)money); else { w.Write((int)(money >> 32)); w.Write((uint)money); }
                    }
                    break;
                case 0x6F:
                    {
                        DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(System.Convert.ToString(v, inv), inv);
                        w.Write((byte)t.MaxLen);
                        if (t.MaxLen == 4)
                        {
                            w.Write((ushort)(d.Date - Epoch).Days); w.Write((ushort)d.TimeOfDay.TotalMinutes);
                        }
                        else
                        {
                            w.Write((d.Date - Epoch).Days); w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                        }
                    }
                    break;
                case 0x6A: case 0x6C:
                    {
                        SqlDecimal d = SqlDecimal.ConvertToPrecScale(new SqlDecimal(System.Convert.ToDecimal(v, inv)), t.Precision, t.Scale);
                        w.Write((byte)t.MaxLen); w.Write((byte)(d.IsPositive ? 1 : 0));
                        for (int i = 0; i * 4 + 1 < t.MaxLen; i++)
                            w.Write(d.Data[i]);
                    }
                    break;
                case 0x24:
                    w.Write((byte)16); w.Write((v is Guid ? (Guid)v : new Guid(System.Convert.ToString(v, inv))).ToByteArray());
                    break;
                default:
                    throw new NotSupportedException("TDS type " + t.Token);
            }
        }

        #endregion
    }
}
