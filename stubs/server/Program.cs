// Replacement of the chat service's server: the console program. ImServer.exe [--http 8092] [--socket 5666] [--apikey winfrmtalk-local] [--seed users.json]
using System;
using System.Threading;

namespace ImServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int http = 8092, socket = 5666;
            string apiKey = "winfrmtalk-local", seed = "users.json";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--http": http = int.Parse(args[i + 1]); break;
                    case "--socket": socket = int.Parse(args[i + 1]); break;
                    case "--apikey": apiKey = args[i + 1]; break;
                    case "--seed": seed = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: ImServer.exe [--http 8092] [--socket 5666] [--apikey winfrmtalk-local] [--seed users.json]");
                        return 2;
                }
            }
            Server server = Server.Start(http, socket, apiKey, seed);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
