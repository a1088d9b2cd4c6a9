// Stand-in for SQL Server: SQL Server can't be had on these machines, so this small
// TDS listener on 127.0.0.1 takes what System.Data.SqlClient sends for home.aspx
// (PRELOGIN, LOGIN7, SQL batches and sp_executesql RPCs with NVARCHAR parameters),
// hands every statement to SQLite and sends SQLite's rows back as NVARCHAR columns.
// Usage: mono SqlServerStandIn.exe PORT schema.sql [data.sql ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

class SqlServerStandIn
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static SqliteConnection db;

    static void Main(string[] args)
    {
        db = new SqliteConnection("Data Source=:memory:");
        db.Open();
        for (int i = 1; i < args.Length; i++)
            using (var load = new SqliteCommand(File.ReadAllText(args[i]), db))
                load.ExecuteNonQuery();
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            byte type;
            byte[] msg;
            while ((msg = ReadMessage(stream, out type)) != null)
            {
                var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                if (type == 0x12) // PRELOGIN answer: VERSION 15.0.2000, ENCRYPTION = ENCRYPT_NOT_SUP
                    reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 });
                else if (type == 0x10)
                    Login(reply);
                else if (type == 0x01) // SQL batch: ALL_HEADERS (its length first), then the text
                {
                    int headers = BitConverter.ToInt32(msg, 0);
                    Execute(reply, Encoding.Unicode.GetString(msg, headers, msg.Length - headers), new List<string[]>());
                }
                else if (type == 0x03)
                    Rpc(reply, msg);
                else
                    return;
                Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
            }
        }
    }

    static byte[] ReadMessage(Stream stream, out byte type)
    {
        var msg = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (!ReadFull(stream, header)) return null;
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFull(stream, body)) return null;
            msg.Write(body, 0, body.Length);
        } while ((header[1] & 1) == 0);
        type = header[0];
        return msg.ToArray();
    }

    static bool ReadFull(Stream stream, byte[] buffer)
    {
        for (int got = 0, n; got < buffer.Length; got += n)
            if ((n = stream.Read(buffer, got, buffer.Length - got)) <= 0) return false;
        return true;
    }

    static void Send(Stream stream, byte[] data)
    {
        int offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + n == data.Length ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = id++;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            stream.Write(packet, 0, packet.Length);
            offset += n;
        } while (offset < data.Length);
    }

    /// <summary>
    /// Nothing in the LOGIN7 message is read, so any user name and password is accepted and the
    /// database is always hospital; SQL Server checks the login instead.
    /// </summary>
    static void Login(BinaryWriter w)
    {
        EnvChange(w, 1, "hospital");
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7);
        w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        EnvChange(w, 4, PacketSize.ToString());
        const string name = "SQL Server stand-in";
        w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * name.Length));
        w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
        BVarChar(w, name);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Done(w, 0, 0);
    }

    static void EnvChange(BinaryWriter w, byte kind, string value)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * value.Length)); w.Write(kind);
        BVarChar(w, value); w.Write((byte)0);
    }

    static void BVarChar(BinaryWriter w, string value)
    {
        w.Write((byte)value.Length); w.Write(value.ToCharArray());
    }

    static void Done(BinaryWriter w, ushort status, long rows)
    {
        w.Write((byte)0xFD); w.Write(status); w.Write((ushort)0xC1); w.Write(rows);
    }

    // sp_executesql: the statement, the declarations, then each @name with its NVARCHAR value.
    static void Rpc(BinaryWriter w, byte[] msg)
    {
        int p = BitConverter.ToInt32(msg, 0);
        p += BitConverter.ToUInt16(msg, p) == 0xFFFF ? 4 : 2 + 2 * BitConverter.ToUInt16(msg, p);
        p += 2;
        var values = new List<string[]>();
        while (p < msg.Length)
        {
            string name = Encoding.Unicode.GetString(msg, p + 1, 2 * msg[p]);
            p += 1 + 2 * msg[p] + 1 + 1 + 2 + 5;
            int length = BitConverter.ToUInt16(msg, p);
            p += 2;
            values.Add(new[] { name, length == 0xFFFF ? null : Encoding.Unicode.GetString(msg, p, length) });
            if (length != 0xFFFF) p += length;
        }
        Execute(w, values[0][1], values.GetRange(2, values.Count - 2));
    }

    static void Execute(BinaryWriter w, string sql, List<string[]> parameters)
    {
        long rows = 0;
        lock (db)
        {
            try
            {
                using (var cmd = new SqliteCommand(sql, db))
                {
                    foreach (string[] parameter in parameters)
                        cmd.Parameters.AddWithValue(parameter[0], parameter[1]);
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.FieldCount > 0)
                        {
                            w.Write((byte)0x81); w.Write((ushort)reader.FieldCount);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // Every column is declared NVARCHAR(4000) and every value is sent
                                // as text, whatever SQLite holds; SQL Server sends each column
                                // with its own type.
                                w.Write(0); w.Write((ushort)1); w.Write((byte)0xE7); w.Write((ushort)8000);
                                w.Write(Collation); BVarChar(w, reader.GetName(i));
                            }
                        }
                        for (; reader.Read(); rows++)
                        {
                            w.Write((byte)0xD1);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                if (reader.IsDBNull(i)) { w.Write((ushort)0xFFFF); continue; }
                                string value = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                                w.Write((ushort)(2 * value.Length)); w.Write(value.ToCharArray());
                            }
                        }
                    }
                }
            }
            catch (SqliteException e)
            {
                const string server = "standin";
                w.Write((byte)0xAA); w.Write((ushort)(14 + 2 * (e.Message.Length + server.Length)));
                // Any SQLite error comes back as error number 50000, state 1, severity 16; SQL
                // Server would send the error's own number and severity.
                w.Write(50000); w.Write((byte)1); w.Write((byte)16);
                w.Write((ushort)e.Message.Length); w.Write(e.Message.ToCharArray());
                BVarChar(w, server); w.Write((byte)0); w.Write(1);
                Done(w, 0x02, 0);
                return;
            }
        }
        Done(w, 0x10, rows);
    }
}
