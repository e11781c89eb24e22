// Starts the tax authority stand-in: dotnet run --project stubs/Hacienda -- PORT USUARIO CLAVE
using System;
using System.Threading;

namespace Hacienda
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = new HaciendaServer(int.Parse(args[0]), args[1], args[2]))
            {
                server.Start();
                Console.WriteLine("Hacienda stand-in on http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
