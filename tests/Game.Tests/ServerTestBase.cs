using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using GameServer;
using GodNetClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tests that share the client's singletons (MyNetwork, ConnectManager, MeManager, AwardManager, the
    /// frame loop) run one at a time, after the parallel tests.</summary>
    [CollectionDefinition("Network", DisableParallelization = true)]
    public class NetworkCollection
    {
    }

    /// <summary>A client logged in to the stand-in server, started in-process on a free loopback port.</summary>
    [Collection("Network")]
    public abstract class ServerTestBase : IDisposable
    {
        static readonly TimeSpan WaitLimit = TimeSpan.FromSeconds(10);

        protected readonly Server myServer = new Server();
        protected readonly ConcurrentQueue<string> myErrors = new ConcurrentQueue<string>();

        protected ServerTestBase()
        {
            // the client's boot loads the configs, once per process; the in-process server shares its managers
            Assert.Equal("", ConfigTests.BootErrors.Value);
            LogUtils.RegisterLogger(m => { }, m => { }, m => { }, m => myErrors.Enqueue(m.ToString()), (m, e) => myErrors.Enqueue(m + " " + e));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ChannelManager.Instance.myCurrentServer = new ServerConfig { name = "test", ip = "127.0.0.1", port = port };
            myServer.Start(port);

            MeManager.Instance.ResetAll();
            MyNetwork.Instance.Start();
        }

        public void Dispose()
        {
            ConnectManager.Instance.UnlinkPlayer();
            MeManager.Instance.ResetAll();
            myServer.Stop();
        }

        /// <summary>Runs the frame loop's network pump until done, for at most WaitLimit.</summary>
        protected static void PumpUntil(Func<bool> done, NetClient other = null)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < WaitLimit, "timed out");
                MyNetwork.Instance.LateUpdate();
                if (other != null)
                {
                    other.Update();
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>The stand-in's own account of the logged-in player.</summary>
        protected Account ServerAccount => myServer.GetAccount(MeManager.Instance.PlayerId);

        /// <summary>Gives items as the server does (PLAYER_AWARD, one award each), and waits for the client's copy.</summary>
        protected void Give(params (int id, int count)[] items)
        {
            Awards.Give(ServerAccount, items.Select(i => new KeyValuePair<int, int>(i.id, i.count)), Awards.Source(SourceOperate.PlayerInit));
            PumpUntil(() => items.All(i => MeManager.MainPlayer.GetItemAmount(i.id) == ServerAccount.Player.GetItemAmount(i.id)));
        }

        /// <summary>A request as an Oper call sends it, for its error code (most Oper callbacks drop it).</summary>
        protected static int Rpc(int reqType, MySerializable request)
        {
            int? result = null;
            MyNetwork.Instance.PlayerRPC(reqType, request, (data, errCode) => result = errCode);
            PumpUntil(() => result != null);
            return result.Value;
        }

        /// <summary>As LoginProc.LoginFast does it, less its minimum wait.</summary>
        protected static int Login(string account)
        {
            int? result = null;
            var wrapper = new CallbackWrapper(errCode => result = errCode);
            var authInfo = new FastLoginAuthInfo { Account = account };
            MeManager.Instance.IsConnecting = true;
            ConnectManager.Instance.DoLogin("fast", authInfo, new DeviceData { DeviceId = "test" }, wrapper.HandleCallback);
            PumpUntil(() => result != null);
            MeManager.Instance.IsConnecting = false;
            return result.Value;
        }
    }
}
