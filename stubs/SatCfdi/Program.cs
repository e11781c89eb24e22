// Starts the SAT stand-in: dotnet run --project stubs/SatCfdi -- PORT
using System;
using System.Threading;

namespace SatCfdi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new SatCfdiServer(int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine("SAT stand-in on http://127.0.0.1:" + args[0] + "/");
                // Never returns, so the server is not disposed here.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
