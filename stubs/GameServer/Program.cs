// The game's server stand-in, started on its own: listens on 127.0.0.1 at the port given by the
// GAME_SERVER_PORT setting (environment), 18080 by default, until stopped.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            Server server = new Server(string.IsNullOrEmpty(port) ? 18080 : int.Parse(port));
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.baseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
