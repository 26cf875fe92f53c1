// Stand-in for the booking server (which cannot be had here): the console entry point.
using System;
using System.Threading;

namespace BookingServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string url = null, data = null, mailDir = null;
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                switch (args[i])
                {
                    case "--url": url = Next(); break;
                    case "--data": data = Next(); break;
                    case "--mail-dir": mailDir = Next(); break;
                    default:
                        Console.Error.WriteLine("usage: BookingServer.exe [--url http://127.0.0.1:8080/] [--data data.json] [--mail-dir DIR]");
                        return 2;
                }
            }
            var server = new BookingServer(url, data, mailDir).Start();
            Console.WriteLine("Booking server stand-in listening on " + server.Url + ", mail folder " + server.MailDir);
            Console.CancelKeyPress += (s, e) => server.Stop();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
