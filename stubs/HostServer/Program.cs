// Stand-in for the plant's host server (HostServer): one console program on 127.0.0.1 that
// serves the station protocol (StationServer, default port 14230 = the station's HostPort) and
// SQL Server's TDS protocol (TdsServer, default port 1433) over one SQLite store of tag
// observations (HostStore). Master data comes from hostdata.json beside the program.
// Usage: HostServer.exe [--port N] [--sql-port N] [--data FILE] [--db FILE]
//                       [--sql-user NAME] [--sql-password TEXT]
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace HostServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 14230;
            int sqlPort = 1433;
            string dataPath = HostData.DefaultPath;
            string dbPath = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "hostobservations.db");
            string sqlUser = "rgstation";
            string sqlPassword = "rgstation";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--sql-port": sqlPort = int.Parse(args[i + 1]); break;
                    case "--data": dataPath = args[i + 1]; break;
                    case "--db": dbPath = args[i + 1]; break;
                    case "--sql-user": sqlUser = args[i + 1]; break;
                    case "--sql-password": sqlPassword = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("Unknown option {0}", args[i]);
                        return 2;
                }
            }
            if (args.Length % 2 != 0)
            {
                Console.Error.WriteLine("Usage: HostServer.exe [--port N] [--sql-port N] [--data FILE] [--db FILE] [--sql-user NAME] [--sql-password TEXT]");
                return 2;
            }

            HostData data = HostData.Load(dataPath);
            HostStore store = new HostStore(dbPath);
            StationServer station = new StationServer(IPAddress.Loopback, port, data, store);
            station.Start();
            Console.WriteLine("Station protocol on 127.0.0.1:{0}, data {1}, store {2}", station.Port, dataPath, store.DatabasePath);
            new TdsServer(IPAddress.Loopback, sqlPort, store.DatabasePath, sqlUser, sqlPassword).Start();
            Console.WriteLine("SQL (TDS) on 127.0.0.1:{0}, user {1}", sqlPort, sqlUser);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
