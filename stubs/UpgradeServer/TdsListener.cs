// Part of the stand-in for SQL Server: listens on a loopback port and speaks enough of TDS 7.4 for Mono's SqlClient.
// No encryption, any user and password is taken (sign-in is not rebuilt), the database comes from the login, and
// every column goes out as NVARCHAR(MAX).
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UpgradeServer
{
    public static class TdsListener
    {
        const byte Tabular = 0x04;
        const ushort DoneMore = 0x0001, DoneError = 0x0002, DoneCount = 0x0010;

        public static void Start(int port, SqlDatabase db)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, db)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Serve(TcpClient client, SqlDatabase db)
        {
            string database = "master";
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        byte[] message = ReadMessage(stream, out byte type);
                        if (message == null)
                        {
                            return;
                        }
                        // Only prelogin, login, SQL batches and attention get an answer; any other
                        // request, such as an RPC call that SQL Server would run, is read and left
                        // unanswered.
                        switch (type)
                        {
                            case 0x12:
                                Send(stream, Prelogin());
                                break;
                            case 0x10:
                                int at = BitConverter.ToUInt16(message, 68), chars = BitConverter.ToUInt16(message, 70);
                                if (chars > 0)
                                {
                                    database = Encoding.Unicode.GetString(message, at, chars * 2);
                                }
                                Send(stream, Login(database));
                                break;
                            case 0x01:
                                int headers = BitConverter.ToInt32(message, 0);
                                Send(stream, Batch(db, database, Encoding.Unicode.GetString(message, headers, message.Length - headers)));
                                break;
                            case 0x06:
                                // An attention is only acknowledged, unlike SQL Server, which
                                // stops the running batch: here a batch always runs to the end
                                // before its reply is sent, so by the time the attention is read
                                // there is nothing left to cancel.
                                Send(stream, Done(0x0020, 0));
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>The payload of one message, joined from its packets; null when the client has gone.</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header))
                {
                    return null;
                }
                type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, data))
                {
                    return null;
                }
                message.Write(data, 0, data.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        static void Send(Stream stream, byte[] payload)
        {
            const int size = 4096 - 8;
            byte packetId = 1;
            for (int offset = 0; offset == 0 || offset < payload.Length; offset += size)
            {
                int length = Math.Min(size, payload.Length - offset);
                bool last = offset + length >= payload.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = Tabular;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Array.Copy(payload, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
            }
        }

        static byte[] Prelogin()
        {
            // VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT, THREADID, MARS, then their data
            byte[][] options = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            MemoryStream ms = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                ms.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] option in options)
            {
                ms.Write(option, 0, option.Length);
            }
            return ms.ToArray();
        }

        static byte[] Login(string database)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            byte[] change = Concat(new byte[] { 1 }, BVarChar(database), BVarChar("master"));
            w.Write((byte)0xE3);
            w.Write((ushort)change.Length);
            w.Write(change);
            // the default collation (Latin1_General_CI_AS)
            change = new byte[] { 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 };
            w.Write((byte)0xE3);
            w.Write((ushort)change.Length);
            w.Write(change);
            byte[] ack = Concat(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 }, BVarChar("Microsoft SQL Server"), new byte[] { 11, 0, 0x0C, 0x38 });
            w.Write((byte)0xAD);
            w.Write((ushort)ack.Length);
            w.Write(ack);
            w.Write(Done(0, 0));
            return ms.ToArray();
        }

        static byte[] Batch(SqlDatabase db, string database, string sql)
        {
            List<SqlResult> results = new List<SqlResult>();
            string error = null;
            try
            {
                db.Run(database, sql, results);
            }
            catch (Exception e)
            {
                error = e.Message;
                Console.WriteLine("error: " + error);
            }
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            for (int i = 0; i < results.Count; i++)
            {
                SqlResult result = results[i];
                if (result.Columns.Count > 0)
                {
                    w.Write((byte)0x81);
                    w.Write((ushort)result.Columns.Count);
                    foreach (string column in result.Columns)
                    {
                        // user type, nullable, NVARCHAR(MAX) with the default collation, name
                        w.Write(0);
                        w.Write((ushort)0x0001);
                        w.Write(new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                        w.Write(BVarChar(column));
                    }
                    foreach (object[] row in result.Rows)
                    {
                        w.Write((byte)0xD1);
                        foreach (object value in row)
                        {
                            if (value == null || value is DBNull)
                            {
                                w.Write(ulong.MaxValue);
                                continue;
                            }
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                            w.Write((ulong)text.Length);
                            if (text.Length > 0)
                            {
                                w.Write(text.Length);
                                w.Write(text);
                            }
                            w.Write(0);
                        }
                    }
                }
                bool more = i < results.Count - 1 || error != null;
                w.Write(Done((ushort)(DoneCount | (more ? DoneMore : 0)), result.Count));
            }
            if (error != null)
            {
                byte[] message = Encoding.Unicode.GetBytes(error);
                byte[] token = Concat(BitConverter.GetBytes(50000), new byte[] { 1, 16 }, BitConverter.GetBytes((ushort)error.Length), message,
                    BVarChar("UpgradeServer"), BVarChar(""), BitConverter.GetBytes(1));
                w.Write((byte)0xAA);
                w.Write((ushort)token.Length);
                w.Write(token);
                w.Write(Done(DoneError, 0));
            }
            else if (results.Count == 0)
            {
                w.Write(Done(0, 0));
            }
            return ms.ToArray();
        }

        static byte[] Done(ushort status, long count)
        {
            return Concat(new byte[] { 0xFD }, BitConverter.GetBytes(status), new byte[2], BitConverter.GetBytes(count));
        }

        static byte[] BVarChar(string s)
        {
            return Concat(new byte[] { (byte)s.Length }, Encoding.Unicode.GetBytes(s));
        }

        static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
