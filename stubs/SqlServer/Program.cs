// Stand-in for SQL Server: listens for TDS on 127.0.0.1 and runs the SQL on SQLite.
// Usage: SqlServer <port> <schema.sql> [database file, default: in memory]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var database = new SqlRunner(args.Length > 2 ? args[2] : ":memory:");
            database.LoadSchema(File.ReadAllText(args[1]));

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, database).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
