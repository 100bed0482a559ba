// Stand-in for the authentication server, for local runs and tests only (not part of the product).
// Usage: AuthServerStub.exe <port> <seed.xml> [sessionIdleSeconds]
using System;
using System.Threading;

namespace AuthServerStub
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port, idle = 1800;
            if (args.Length < 2 || !int.TryParse(args[0], out port) || (args.Length > 2 && !int.TryParse(args[2], out idle)))
            {
                Console.Error.WriteLine("usage: AuthServerStub.exe <port> <seed.xml> [sessionIdleSeconds]");
                return 2;
            }
            using (AuthServer server = new AuthServer(args[1], port, idle, Console.Out))
            {
                server.Start();
                Console.WriteLine("[AuthServerStub] listening on {0} (session idle {1} s); Ctrl+C to stop", server.BaseUrl, idle);
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
