// Stand-in for the SOAP mail server that error reports are sent to: see SoapMailServer.cs.
using System;
using System.Threading;

namespace SoapMailServer
{
    public static class Program
    {
        /// <summary>
        /// SoapMailServer PORT OUTBOX: serves on http://127.0.0.1:PORT/ until the process ends.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: SoapMailServer.exe PORT OUTBOX");
                return 2;
            }
            var server = new SoapMailServer(port, args[1]);
            server.Start();
            Console.WriteLine($"SOAP mail server stand-in on http://127.0.0.1:{port}/, outbox {args[1]}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
