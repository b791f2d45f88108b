// Stand-in for SQL Server: the tokens of a server response (MS-TDS 2.2.7), sent as tabular result packets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServer
{
    public class TdsResponse
    {
        private const ushort DoneMore = 0x01;
        private const ushort DoneError = 0x02;
        private const ushort DoneCount = 0x10;
        private const int PacketSize = 4096;

        private readonly MemoryStream body = new MemoryStream();
        private readonly BinaryWriter writer;

        public TdsResponse()
        {
            writer = new BinaryWriter(body, Encoding.Unicode);
        }

        public void PreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, MARS, then their data.
            writer.Write(new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF });
            writer.Write(new byte[] { 11, 0, 0x0C, 0x38, 0, 0, 0x02, 0x00, 0x00 });
        }

        public void LoginAck()
        {
            // The login always reports database master, whatever database the client asked for.
            EnvChange(1, Names("master"), Names("master"));
            EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
            var name = Names("Microsoft SQL Server");
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + name.Length + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.Write(name);
            writer.Write(new byte[] { 11, 0, 0x0C, 0x38 });
            EnvChange(4, Names(PacketSize.ToString()), Names(PacketSize.ToString()));
            Done(0xFD, 0, 0, 0);
        }

        public void Results(List<StatementResult> results, bool procedure)
        {
            for (var i = 0; i < results.Count; i++)
            {
                var result = results[i];
                if (result.Columns != null)
                {
                    writer.Write((byte)0x81);
                    writer.Write((ushort)result.Columns.Count);
                    foreach (var column in result.Columns)
                    {
                        writer.Write(0u);
                        // Every column is flagged nullable with user type 0, whatever its schema
                        // says, unlike SQL Server.
                        writer.Write((ushort)0x0001);
                        TdsValue.WriteType(writer, column.Type);
                        writer.Write(Names(column.Name));
                    }
                    foreach (var row in result.Rows)
                    {
                        writer.Write((byte)0xD1);
                        for (var c = 0; c < row.Length; c++)
                        {
                            TdsValue.WriteValue(writer, result.Columns[c].Type, row[c]);
                        }
                    }
                }
                var more = procedure || i < results.Count - 1 ? DoneMore : (ushort)0;
                Done(procedure ? (byte)0xFF : (byte)0xFD, (ushort)(more | DoneCount), (ushort)(result.Columns != null ? 0xC1 : 0xC3), result.RowCount);
            }
            if (procedure)
            {
                writer.Write((byte)0x79);
                writer.Write(0);
                Done(0xFE, 0, 0, 0);
            }
            else if (results.Count == 0)
            {
                Done(0xFD, 0, 0, 0);
            }
        }

        public void Error(string message)
        {
            var text = Encoding.Unicode.GetBytes(message);
            var server = Names("SqlServer");
            writer.Write((byte)0xAA);
            writer.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            // Every SQLite failure becomes error 50000 with state 1 and severity 16, where SQL
            // Server would report the matching error number.
            writer.Write(50000);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)message.Length);
            writer.Write(text);
            writer.Write(server);
            writer.Write((byte)0);
            writer.Write(1);
            Done(0xFD, DoneError, 0, 0);
        }

        public void Send(Stream stream)
        {
            var data = body.ToArray();
            var offset = 0;
            byte packetId = 1;
            do
            {
                var length = Math.Min(PacketSize - 8, data.Length - offset);
                var last = offset + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < data.Length);
            stream.Flush();
        }

        private void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            writer.Write((byte)0xE3);
            writer.Write((ushort)(1 + newValue.Length + oldValue.Length));
            writer.Write(type);
            writer.Write(newValue);
            writer.Write(oldValue);
        }

        private void Done(byte token, ushort status, ushort command, long count)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write(command);
            writer.Write(count);
        }

        // A B_VARCHAR: its length in characters, then UTF-16.
        private static byte[] Names(string text)
        {
            var bytes = Encoding.Unicode.GetBytes(text);
            var result = new byte[bytes.Length + 1];
            result[0] = (byte)text.Length;
            bytes.CopyTo(result, 1);
            return result;
        }
    }
}
