// Stand-in for SQL Server (SQL Server can't be had on these machines): a TDS listener on 127.0.0.1 that
// hands every statement on to SQLite, in a database file it creates from db/*.sql when there is none.
// It does this project's work only: PRELOGIN (no encryption), LOGIN7, SQL batches, RPC calls of
// procedures and sp_executesql, and the T-SQL that the site and db/ write (see TSql.cs).
// Usage: dotnet run --project stubs/SqlServer -- <port> <database file> <db folder>
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        Engine engine = new Engine(args[1], args[2]);
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client, engine).Run()) { IsBackground = true }.Start();
        }
    }
}

class TdsSession
{
    const int PacketSize = 4096;
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly Engine engine;
    byte packetId;

    public TdsSession(TcpClient client, Engine engine)
    {
        this.client = client;
        this.engine = engine;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            byte[] message;
            int type;
            while ((message = ReadMessage(out type)) != null)
            {
                TokenWriter w = new TokenWriter();
                switch (type)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: Login(message, w); break;
                    case 0x01: Send(engine.Batch(Encoding.Unicode.GetString(message).Substring(Headers(message) / 2)), w, false); break;
                    case 0x03: Rpc(message, w); break;
                    // Any other message type, such as a transaction-manager request, gets only a
                    // DONE with the attention bit set. SQL Server would begin, commit or roll back
                    // the transaction.
                    default: w.Done(0x20, 0, 0, 0xFD); break;
                }
                Write(w.ToArray());
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally { client.Close(); }
    }

    byte[] ReadMessage(out int type)
    {
        MemoryStream body = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExactly(data)) return null;
            body.Write(data);
            if ((header[1] & 0x01) != 0) return body.ToArray();
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void Write(byte[] payload)
    {
        int offset = 0;
        do
        {
            int size = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + size == payload.Length;
            byte[] packet = new byte[size + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = ++packetId;
            Array.Copy(payload, offset, packet, 8, size);
            stream.Write(packet);
            offset += size;
        } while (offset < payload.Length);
    }

    static int Headers(byte[] message)
    {
        return BitConverter.ToInt32(message, 0);
    }

    static void Prelogin(TokenWriter w)
    {
        // VERSION, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS, terminator
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            w.Byte((byte)i);
            w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
            w.Byte(0); w.Byte((byte)values[i].Length);
            offset += values[i].Length;
        }
        w.Byte(0xFF);
        foreach (byte[] v in values) w.Bytes(v);
    }

    static void Login(byte[] login, TokenWriter w)
    {
        // Any login is accepted. Neither the credentials nor the requested database are read, and
        // the session is always told it is in ReceiptWork. SQL Server checks the login and uses
        // the database asked for.
        uint version = BitConverter.ToUInt32(login, 4);
        w.EnvChange(1, "ReceiptWork", "master");
        w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(TokenWriter.Collation); w.Byte(0);
        w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        string name = "Microsoft SQL Server";
        w.Byte(0xAD); w.UShort((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
        w.Byte(1);
        w.Byte((byte)(version >> 24)); w.Byte((byte)(version >> 16)); w.Byte((byte)(version >> 8)); w.Byte((byte)version);
        w.BVarChar(name);
        w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Done(0, 0, 0, 0xFD);
    }

    void Rpc(byte[] m, TokenWriter w)
    {
        TdsReader r = new TdsReader(m, Headers(m));
        int nameLength = r.UShort();
        // Of the procedure IDs a client may send, only 10 is mapped, to sp_executesql. Any other
        // ID becomes an empty name, which Call then reports as not found.
        string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Chars(nameLength);
        r.UShort();
        List<Arg> args = new List<Arg>();
        while (r.More && r.Peek != 0xFF && r.Peek != 0x80)
        {
            Arg a = new Arg { Name = r.Chars(r.Byte()) };
            // Only the default-value flag of the status byte is read, and no RETURNVALUE token is
            // ever sent, so output parameters get nothing back, unlike in SQL Server.
            a.Default = (r.Byte() & 0x02) != 0;
            a.Value = r.Value();
            args.Add(a);
        }
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            Dictionary<string, object> vars = new Dictionary<string, object>();
            foreach (Arg a in args.Skip(2)) vars[a.Name.ToLowerInvariant()] = a.Value;
            Send(engine.Batch((string)args[0].Value, vars), w, false);
        }
        else
        {
            Send(engine.Call(proc, args), w, true);
        }
    }

    static void Send(List<Result> results, TokenWriter w, bool proc)
    {
        bool failed = false;
        foreach (Result res in results)
        {
            if (res.Error != null)
            {
                w.Error(res.Error);
                failed = true;
                break;
            }
            if (res.Columns != null) w.Rows(res);
            w.Done(0x11, res.Columns != null ? (ushort)0xC1 : (ushort)0xC3, res.Count, proc ? (byte)0xFF : (byte)0xFD);
        }
        if (proc)
        {
            // The return status is 0, or -6 after an error. A value given to RETURN is never sent,
            // where SQL Server would send it.
            w.Byte(0x79); w.Int(failed ? -6 : 0);
            w.Done((ushort)(failed ? 0x02 : 0), 0, 0, 0xFE);
        }
        else
        {
            w.Done((ushort)(failed ? 0x02 : 0), 0, 0, 0xFD);
        }
    }
}

class Arg
{
    public string Name;
    public object Value;
    public bool Default;
}

class TdsReader
{
    readonly byte[] b;
    int p;

    public TdsReader(byte[] data, int position) { b = data; p = position; }
    public bool More { get { return p < b.Length; } }
    public byte Peek { get { return b[p]; } }
    public byte Byte() { return b[p++]; }
    public int UShort() { p += 2; return BitConverter.ToUInt16(b, p - 2); }
    public string Chars(int count) { p += count * 2; return Encoding.Unicode.GetString(b, p - count * 2, count * 2); }
    byte[] Take(int n) { p += n; return b.Skip(p - n).Take(n).ToArray(); }

    static readonly DateTime Zero = new DateTime(1, 1, 1), Base1900 = new DateTime(1900, 1, 1);

    // one parameter's TYPE_INFO and value, as SqlClient sends them
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    byte[] v = Take(len);
                    if (type == 0x26) return len == 1 ? v[0] : len == 2 ? BitConverter.ToInt16(v) : len == 4 ? BitConverter.ToInt32(v) : BitConverter.ToInt64(v);
                    if (type == 0x68) return v[0] != 0 ? 1L : 0L;
                    if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
                    if (type == 0x6E) return (len == 4 ? BitConverter.ToInt32(v) : ((long)BitConverter.ToInt32(v) << 32) | BitConverter.ToUInt32(v, 4)) / 10000.0;
                    if (type == 0x24) return new Guid(v).ToString();
                    return len == 4 ? Base1900.AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2))
                        : Base1900.AddDays(BitConverter.ToInt32(v)).AddMilliseconds(BitConverter.ToUInt32(v, 4) * 10 / 3.0);
                }
            case 0x6A: case 0x6C:
                {
                    Byte(); Byte();
                    int scale = Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    bool positive = Byte() == 1;
                    byte[] m = Take(len - 1);
                    System.Numerics.BigInteger n = new System.Numerics.BigInteger(m.Concat(new byte[] { 0 }).ToArray());
                    double d = (double)n / Math.Pow(10, scale);
                    return positive ? d : -d;
                }
            case 0x28: case 0x2A: case 0x2B:
                {
                    if (type != 0x28) Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    byte[] v = Take(len);
                    int days = v[len - 3] | (v[len - 2] << 8) | (v[len - 1] << 16);
                    return Zero.AddDays(days);
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int max = UShort();
                    bool text = type != 0xA5 && type != 0xAD;
                    if (text) Take(5);
                    byte[] v;
                    if (max == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(Take(8));
                        if (total == ulong.MaxValue) return null;
                        MemoryStream ms = new MemoryStream();
                        int chunk;
                        while ((chunk = BitConverter.ToInt32(Take(4))) != 0) ms.Write(Take(chunk));
                        v = ms.ToArray();
                    }
                    else
                    {
                        int len = UShort();
                        if (len == 0xFFFF) return null;
                        v = Take(len);
                    }
                    if (!text) return v;
                    return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(v) : Encoding.Latin1.GetString(v);
                }
            default:
                throw new IOException("parameter type " + type + " is not handled");
        }
    }
}

class TokenWriter
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly MemoryStream ms = new MemoryStream();

    public byte[] ToArray() { return ms.ToArray(); }
    public void Byte(byte b) { ms.WriteByte(b); }
    public void Bytes(byte[] b) { ms.Write(b); }
    public void UShort(ushort v) { Bytes(BitConverter.GetBytes(v)); }
    public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
    public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string value, string old)
    {
        Byte(0xE3); UShort((ushort)(3 + 2 * (value.Length + old.Length))); Byte(type); BVarChar(value); BVarChar(old);
    }

    public void Done(ushort status, ushort command, long count, byte token)
    {
        Byte(token); UShort(status); UShort(command); Long(count);
    }

    public void Error(string message)
    {
        if (message.Length > 2000) message = message.Substring(0, 2000);
        string server = "localhost";
        Byte(0xAA);
        UShort((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        Int(50000); Byte(1); Byte(16);
        UsVarChar(message); BVarChar(server); BVarChar(""); Int(1);
    }

    // COLMETADATA and ROWs: a column of whole numbers is a bigint, of numbers a float, else nvarchar(max)
    public void Rows(Result res)
    {
        int n = res.Columns.Length;
        byte[] kind = new byte[n];
        for (int c = 0; c < n; c++)
        {
            IEnumerable<object> values = res.Rows.Select(r => r[c]).Where(v => v != null);
            // A date column therefore arrives as text, and GetDateTime on it throws
            // InvalidCastException. SQL Server keeps the column's declared type.
            kind[c] = values.Any() && values.All(v => v is long) ? (byte)0x26 : values.Any() && values.All(v => v is long || v is double) ? (byte)0x6D : (byte)0xE7;
        }
        Byte(0x81); UShort((ushort)n);
        for (int c = 0; c < n; c++)
        {
            Int(0); UShort(0x0001);
            Byte(kind[c]);
            if (kind[c] == 0xE7) { UShort(0xFFFF); Bytes(Collation); } else Byte(8);
            BVarChar(res.Columns[c]);
        }
        foreach (object[] row in res.Rows)
        {
            Byte(0xD1);
            for (int c = 0; c < n; c++)
            {
                object v = row[c];
                if (kind[c] != 0xE7)
                {
                    if (v == null) { Byte(0); continue; }
                    Byte(8);
                    if (kind[c] == 0x26) Long((long)v); else Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                    continue;
                }
                if (v == null) { Long(-1); continue; }
                byte[] text = Encoding.Unicode.GetBytes(v is double d ? d.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : v is byte[] bytes ? Convert.ToHexString(bytes) : v.ToString());
                Long(text.Length);
                if (text.Length > 0) { Int(text.Length); Bytes(text); }
                Int(0);
            }
        }
    }
}
