// Stand-in for the game's server: the console program.
//   dotnet run --project stubs/GameServer [-- port]
// It loads the configs, listens on 127.0.0.1 at the given port (default: the client's setting
// ChannelManager.Instance.myCurrentServer, 127.0.0.1:9222) and runs until Ctrl+C.
// Left out: any other address than loopback, server-side config of its own.
using System;
using System.Threading;
using Common;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : ChannelManager.Instance.myCurrentServer.port;
            ServerBoot.Init(ServerBoot.FindResources());

            Server server = new Server();
            server.Start(port);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            LogUtils.Info("GameServer running, Ctrl+C to stop");
            quit.WaitOne();
            server.Stop();
        }
    }
}
