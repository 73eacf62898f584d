// Stand-in for Microsoft SQL Server, so that Zdjecia runs on a machine without it. It is not SQL Server:
// it speaks just enough TDS 7.4 for what the site sends through SqlClient and LINQ to SQL (PRELOGIN
// without encryption, LOGIN7 with any login, SQL batch, RPC sp_executesql, the transaction requests of
// SubmitChanges) and hands each statement, with its parameters, to SQLite, where the database file is
// ATTACHed as schema dbo. A database file that does not exist yet is made by running the schema script.
// Usage: dotnet run --project stubs/SqlServer -- <database file> <schema script> [port, default 1433]
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

var dbFile = Path.GetFullPath(args[0]);
if (!File.Exists(dbFile))
{
    using var db = Session.Open(dbFile);
    using var create = db.CreateCommand();
    create.CommandText = File.ReadAllText(args[1]);
    create.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 1433);
listener.Start();
Console.WriteLine($"SQL Server stand-in on {listener.LocalEndpoint}, database {dbFile}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, Session.Open(dbFile)).Run()).Start();
}

class Session(TcpClient client, SqliteConnection db)
{
    readonly NetworkStream net = client.GetStream();
    readonly MemoryStream reply = new();
    BinaryWriter W => new(reply, Encoding.Unicode, true);
    SqliteTransaction? transaction;
    byte[] body = [];
    int pos;

    public static SqliteConnection Open(string file)
    {
        var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        using var attach = connection.CreateCommand();
        attach.CommandText = "ATTACH DATABASE @file AS dbo";
        attach.Parameters.AddWithValue("@file", file);
        attach.ExecuteNonQuery();
        return connection;
    }

    public void Run()
    {
        using (client) using (db)
            try
            {
                while (Receive() is byte type)
                {
                    switch (type)
                    {
                        // The PRELOGIN request body is never read, and the reply always declares
                        // encryption not supported; SQL Server can negotiate TLS.
                        case 0x12: // PRELOGIN: VERSION 11.0.2100, ENCRYPTION = NOT_SUP
                            W.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0x08, 0x34, 0, 0, 2 });
                            break;
                        // The LOGIN7 body is never read, so any user name and password is
                        // accepted; SQL Server checks them.
                        case 0x10: // LOGIN7: LOGINACK, collation ENVCHANGE
                            var name = Encoding.Unicode.GetBytes("Zdjecia SQL Server stand-in");
                            Token(0xAD, [1, 0x74, 0, 0, 4, (byte)(name.Length / 2), .. name, 11, 0, 0x08, 0x34]);
                            Token(0xE3, [7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0]);
                            Done(0, 0);
                            break;
                        case 0x01: // SQL batch
                            SkipHeaders();
                            Execute(Encoding.Unicode.GetString(body, pos, body.Length - pos), []);
                            break;
                        case 0x03: // RPC: sp_executesql @stmt, @params, values
                            SkipHeaders();
                            if (U16() == 0xFFFF) pos += 4; // ProcID 10, option flags
                            var values = new List<(string, object?)>();
                            while (pos < body.Length) values.Add(Parameter());
                            Execute((string)values[0].Item2!, values.Skip(2));
                            break;
                        case 0x0E: // transaction manager: 5 begin, 7 commit, 8 rollback
                            SkipHeaders();
                            var request = U16();
                            // Every transaction is given the same descriptor, 1, while SQL Server
                            // gives each transaction its own.
                            byte[] descriptor = [1, 0, 0, 0, 0, 0, 0, 0];
                            if (request == 5)
                            {
                                transaction = db.BeginTransaction();
                                Token(0xE3, [8, 8, .. descriptor, 0]);
                            }
                            else
                            {
                                if (request == 7) transaction?.Commit(); else transaction?.Rollback();
                                transaction = null;
                                Token(0xE3, [(byte)(request == 7 ? 9 : 10), 0, 8, .. descriptor]);
                            }
                            Done(0, 0);
                            break;
                    }
                    Send();
                }
            }
            catch (IOException) { }
    }

    byte? Receive()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        do
        {
            if (net.ReadAtLeast(header, 8, false) < 8) return null;
            var data = new byte[(header[2] << 8 | header[3]) - 8];
            net.ReadExactly(data);
            message.Write(data);
        } while ((header[1] & 1) == 0);
        body = message.ToArray();
        pos = 0;
        return header[0];
    }

    void Send()
    {
        var data = reply.ToArray();
        reply.SetLength(0);
        for (int offset = 0, id = 1; offset < data.Length; offset += 4088, id++)
        {
            var length = Math.Min(4088, data.Length - offset);
            byte last = (byte)(offset + length == data.Length ? 1 : 0);
            net.Write([4, last, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, (byte)id, 0]);
            net.Write(data, offset, length);
        }
    }

    void Token(byte token, byte[] data)
    {
        using var w = W;
        w.Write(token);
        w.Write((ushort)data.Length);
        w.Write(data);
    }

    void Done(ushort status, long count)
    {
        using var w = W;
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((ushort)0);
        w.Write(count);
    }

    ushort U16() { pos += 2; return BitConverter.ToUInt16(body, pos - 2); }

    void SkipHeaders() => pos += BitConverter.ToInt32(body, pos);

    string Text(int bytes) { pos += bytes; return Encoding.Unicode.GetString(body, pos - bytes, bytes); }

    (string, object?) Parameter()
    {
        var name = Text(body[pos++] * 2);
        pos++; // status flags
        var type = body[pos++];
        if (type == 0xE7) // NVARCHAR: max length, collation, then the value (PLP for max)
        {
            var max = U16();
            pos += 5;
            if (max != 0xFFFF)
            {
                var length = U16();
                return (name, length == 0xFFFF ? null : Text(length));
            }
            if (BitConverter.ToInt64(body, pos) == -1) { pos += 8; return (name, null); }
            pos += 8;
            var text = new StringBuilder();
            for (int chunk; (chunk = BitConverter.ToInt32(body, pos)) != 0; ) { pos += 4; text.Append(Text(chunk)); }
            pos += 4;
            return (name, text.ToString());
        }
        pos++; // max length of INTN, BITN, DATETIMN
        var size = body[pos++];
        pos += size;
        if (size == 0) return (name, null);
        return (name, type switch
        {
            0x26 => BitConverter.ToInt32(body, pos - 4),
            0x68 => body[pos - 1] != 0,
            0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(body, pos - 8))
                .AddMilliseconds(Math.Round(BitConverter.ToUInt32(body, pos - 4) * 10 / 3.0)),
            _ => throw new NotSupportedException($"parameter type 0x{type:X2}"),
        });
    }

    void Execute(string sql, IEnumerable<(string Name, object? Value)> parameters)
    {
        try
        {
            using var command = db.CreateCommand();
            // The T-SQL text goes to SQLite unchanged, so only statements that SQLite also accepts
            // will run.
            command.CommandText = sql;
            command.Transaction = transaction;
            foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            if (reader.FieldCount == 0) { Done(0x10, reader.RecordsAffected); return; }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            // INTN(4), BITN, DATETIMN or NVARCHAR(4000), from the declared type, else from the values
            var kinds = Enumerable.Range(0, reader.FieldCount).Select(i =>
            {
                var declared = reader.GetDataTypeName(i).ToUpperInvariant();
                if (declared is "" or "BLOB") declared = rows.Any(r => r[i] is string) ? "TEXT" : "INT";
                return declared.Contains("INT") ? 0x26 : declared == "BIT" ? 0x68 : declared == "DATETIME" ? 0x6F : 0xE7;
            }).ToArray();
            using var w = W;
            w.Write((byte)0x81);
            w.Write((ushort)kinds.Length);
            for (var i = 0; i < kinds.Length; i++)
            {
                w.Write(0); // user type
                w.Write((ushort)1); // nullable
                w.Write((byte)kinds[i]);
                w.Write(kinds[i] switch { 0x26 => [4], 0x68 => [1], 0x6F => [8], _ => new byte[] { 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 } });
                w.Write((byte)reader.GetName(i).Length);
                w.Write(reader.GetName(i).ToCharArray());
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (var i = 0; i < kinds.Length; i++)
                {
                    var value = row[i];
                    if (value is DBNull) { w.Write(kinds[i] == 0xE7 ? [0xFF, 0xFF] : new byte[] { 0 }); continue; }
                    switch (kinds[i])
                    {
                        case 0x26: w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
                        case 0x68: w.Write((byte)1); w.Write(Convert.ToInt64(value) != 0); break;
                        case 0x6F:
                            var time = DateTime.Parse((string)value);
                            w.Write((byte)8);
                            w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                            w.Write((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 3 / 10));
                            break;
                        default:
                            var text = Encoding.Unicode.GetBytes(Convert.ToString(value)!);
                            w.Write((ushort)text.Length);
                            w.Write(text);
                            break;
                    }
                }
            }
            Done(0x10, rows.Count);
        }
        catch (SqliteException e)
        {
            var message = Encoding.Unicode.GetBytes(e.Message);
            // Every failure is reported as error number 50000, state 1 and severity 16, with
            // SQLite's message text; SQL Server sends each error's own number and state.
            Token(0xAA, [.. BitConverter.GetBytes(50000), 1, 16, .. BitConverter.GetBytes((ushort)(message.Length / 2)), .. message, 0, 0, 0, 0, 0, 0]);
            Done(0x02, 0);
        }
    }
}
