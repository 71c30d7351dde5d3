// Stand-in for SQL Server: starts the T-SQL engine, runs the start-up scripts and serves TDS on
// 127.0.0.1 for trying and testing the programs. Not a real SQL Server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using MssqlServer.Tds;

namespace MssqlServer
{
    public static class Program
    {
        /// <summary>MssqlServer [--port N] [--login NAME] [--password PW] [script.sql ...]</summary>
        public static int Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = 1433;
            string login = "sa", password = "StandIn!2026";
            var scripts = new System.Collections.Generic.List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (args[i] == "--port" && int.TryParse(value, out port) && port > 0 && port < 65536)
                {
                    i++;
                }
                else if (args[i] == "--login" && value != null)
                {
                    login = args[++i];
                }
                else if (args[i] == "--password" && value != null)
                {
                    password = args[++i];
                }
                else if (args[i].StartsWith("--"))
                {
                    Console.Error.WriteLine("usage: MssqlServer [--port N] [--login NAME] [--password PW] [script.sql ...]");
                    return 2;
                }
                else
                {
                    scripts.Add(args[i]);
                }
            }

            ISqlEngine engine = new Engine.SqlEngine();
            Session session = engine.OpenSession("master");
            foreach (string script in scripts)
            {
                // Each script is one batch (the engine splits it at GO); any error stops the start.
                var errors = File.Exists(script)
                    ? engine.ExecuteBatch(session, File.ReadAllText(script)).OfType<ErrorItem>().ToList()
                    : new() { new ErrorItem { Message = "file not found" } };
                foreach (ErrorItem e in errors)
                {
                    Console.Error.WriteLine($"{script}: Msg {e.Number}, Level {e.Class}, State {e.State}, Line {e.Line}: {e.Message}");
                }
                if (errors.Count > 0)
                {
                    return 1;
                }
            }
            engine.CloseSession(session);

            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {e.Message}");
                return 1;
            }
            Console.WriteLine($"MssqlServer stand-in listening on 127.0.0.1:{port}");
            Console.Out.Flush();

            // Ctrl+C and SIGTERM stop the listener; Main then returns 0.
            Action<PosixSignalContext> stop = context =>
            {
                context.Cancel = true;
                listener.Stop();
            };
            using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, stop);
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop);
            // Session ids start at 51 and only grow, one per accepted connection, whereas SQL
            // Server reuses the ids of closed sessions.
            for (int spid = 51; ; spid++)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return 0;
                }
                client.NoDelay = true;
                new Thread(new TdsConnection(client, engine, login, password, spid).Run) { IsBackground = true }.Start();
            }
        }
    }
}
