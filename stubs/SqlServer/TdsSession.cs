// Stand-in for SQL Server: one client connection speaking TDS 7.4 (MS-TDS): PRELOGIN without encryption, LOGIN7,
// SQL batches and RPC calls of sp_executesql with typed parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public class TdsSession
    {
        private const byte SqlBatch = 0x01;
        private const byte Rpc = 0x03;
        private const byte Login7 = 0x10;
        private const byte PreLogin = 0x12;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly SqlRunner database;

        public TdsSession(TcpClient client, SqlRunner database)
        {
            this.client = client;
            this.database = database;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(out type, out message))
                {
                    var response = new TdsResponse();
                    switch (type)
                    {
                        case PreLogin:
                            response.PreLogin();
                            break;
                        case Login7:
                            // Any LOGIN7 is acknowledged without reading its user, password or
                            // database, unlike SQL Server, which checks them.
                            response.LoginAck();
                            break;
                        case SqlBatch:
                        case Rpc:
                            Execute(type, message, response);
                            break;
                        default:
                            // Other message types, such as an attention, get no reply here, where
                            // SQL Server acknowledges an attention with a DONE token.
                            continue;
                    }
                    response.Send(stream);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                client.Close();
            }
        }

        private void Execute(byte type, byte[] message, TdsResponse response)
        {
            var reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            reader.ReadBytes(reader.ReadInt32() - 4);
            var sql = "";
            var parameters = new Dictionary<string, object>();
            if (type == SqlBatch)
            {
                sql = Encoding.Unicode.GetString(reader.ReadBytes(message.Length - (int)reader.BaseStream.Position));
            }
            else
            {
                // The procedure name or id is skipped, so every RPC runs as sp_executesql: the
                // first parameter is the SQL, and the second, the declarations, is ignored.
                var nameLength = reader.ReadUInt16();
                if (nameLength == 0xFFFF)
                {
                    reader.ReadUInt16();
                }
                else
                {
                    reader.ReadBytes(nameLength * 2);
                }
                reader.ReadUInt16();
                var index = 0;
                while (reader.BaseStream.Position < message.Length)
                {
                    var name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                    reader.ReadByte();
                    var value = TdsValue.Read(reader);
                    if (index == 0)
                    {
                        sql = (string)value;
                    }
                    else if (index > 1)
                    {
                        parameters[name] = value;
                    }
                    index++;
                }
            }
            try
            {
                response.Results(database.Execute(sql, parameters), type == Rpc);
            }
            catch (SqliteException e)
            {
                Console.Error.WriteLine(e.Message + " in: " + sql);
                response.Error(e.Message);
            }
        }

        private bool ReadMessage(out byte type, out byte[] message)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            type = 0;
            do
            {
                if (!ReadExactly(header))
                {
                    message = null;
                    return false;
                }
                type = header[0];
                var payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(payload))
                {
                    message = null;
                    return false;
                }
                body.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return true;
        }

        private bool ReadExactly(byte[] buffer)
        {
            var read = 0;
            while (read < buffer.Length)
            {
                var n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
