using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using GameServer;
using GodNetClient;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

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
        /// <summary>
        /// This is the limit for every PumpUntil. A test that waits longer fails with "timed out"
        /// instead of hanging.
        /// </summary>
        static readonly TimeSpan WaitLimit = TimeSpan.FromSeconds(10);

        protected readonly Server myServer = new Server();
        protected readonly ConcurrentQueue<string> myErrors = new ConcurrentQueue<string>();

        protected ServerTestBase()
        {
            // the client's boot loads the configs, once per process; the in-process server shares its managers
            Assert.Equal("", ConfigTests.BootErrors.Value);
            // The first three sinks drop their messages. Only errors, and errors with their
            // exception, fill myErrors for tests that check it.
            LogUtils.RegisterLogger(m => { }, m => { }, m => { }, m => myErrors.Enqueue(m.ToString()), (m, e) => myErrors.Enqueue(m + " " + e));

            // Port 0 lets the system pick a free loopback port. The listener is stopped again so
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The client connects to whatever this entry names, so it must point at the same port
            // before the network starts.
            ChannelManager.Instance.myCurrentServer = new ServerConfig { name = "test", ip = "127.0.0.1", port = port };
            myServer.Start(port);

            // The singletons outlive each test, so the player state is cleared before the network
            // starts.
            MeManager.Instance.ResetAll();
            MyNetwork.Instance.Start();
        }

        public void Dispose()
        {
            // The player is unlinked before the reset and before the server stops, so the client
            // is not left waiting on a dropped connection.
            ConnectManager.Instance.UnlinkPlayer();
            MeManager.Instance.ResetAll();
            DefaultPopupWindowManager.Instance.ResetDefMainPanel(); // a battle left from the stage list reopens it, in this run only
            myServer.Stop();
        }

        /// <summary>Runs the frame loop's network pump until done, for at most WaitLimit.</summary>
        protected static void PumpUntil(Func<bool> done, NetClient other = null)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // This check runs before each pump, so a condition that is already true returns
                // without pumping at all.
                Assert.True(watch.Elapsed < WaitLimit, "timed out");
                MyNetwork.Instance.LateUpdate();
                if (other != null)
                {
                    other.Update();
                }
                // The sleep gives the server and the sockets time between pumps without spinning.
                Thread.Sleep(5);
            }
        }

        /// <summary>The stand-in's own account of the logged-in player.</summary>
        protected Account ServerAccount => myServer.GetAccount(MeManager.Instance.PlayerId);

        /// <summary>Gives items as the server does (PLAYER_AWARD, one award each), and waits for the client's copy.</summary>
        protected void Give(params (int id, int count)[] items)
        {
            Awards.Give(ServerAccount, items.Select(i => new KeyValuePair<int, int>(i.id, i.count)), Awards.Source(SourceOperate.PlayerInit));
            // This waits until the client's count matches the server's for every item. An item
            // given twice in one call would be checked against the total.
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

        /// <summary>Logs in through LoginProc.LoginFast, as the login screen does; the frame loop runs out its minimum wait.</summary>
        protected static int Login(string account)
        {
            int? result = null;
            // LoginProc is a component, so it needs a GameObject to live on.
            LoginProc login = new GameObject("LoginProc").AddComponent<LoginProc>();
            login.LoginFast(account, errCode => result = errCode);
            PumpUntil(() =>
            {
                // Each pump advances the frame loop by 0.1 s, so the login's minimum wait runs out
                // in simulated time, not real time.
                PlayerLoop.Tick(0.1f);
                return result != null;
            });
            Object.Destroy(login.gameObject);
            // A zero tick lets the destroy take effect without moving the clock on.
            PlayerLoop.Tick(0);
            return result.Value;
        }

        /// <summary>The typed lines to the login screen's button and on to the map.</summary>
        protected const string ToMap = "wait 0.5\nclick LoginPanel/myLoginBtn\nwait 1.5\n";

        /// <summary>One run of the UnityPlayer on that device: the typed lines, a step of the server (an Action) between the
        /// lines around it. Asserts that it logged no error; returns the screens that its lists printed.</summary>
        protected static string[] Play(string device, params object[] steps)
        {
            string[] screens = Play(device, out string errors, steps);
            Assert.Equal("", errors);
            return screens;
        }

        /// <summary>As Play, with the errors that it logged.</summary>
        protected static string[] Play(string device, out string errors, params object[] steps)
        {
            // The device id is the account that the login screen shows and fast-logs in with.
            SystemInfo.deviceUniqueIdentifier = device;
            LogUtilsRegister.Register();
            StringWriter output = new StringWriter();
            errors = ConfigTests.Errors(() => new UnityPlayer.Player().Run(new Lines(steps), output));
            // The output is split at the player's "> " prompt. The blocks that begin with a list
            // command hold the screens it printed.
            return output.ToString().Split(new[] { "> " }, StringSplitOptions.None).Where(b => b.StartsWith("list")).ToArray();
        }

        class Lines : TextReader
        {
            readonly IEnumerator<string> myLines;

            public Lines(object[] steps)
            {
                // Read is lazy, so an Action runs only when the player reads past the lines before
                // it.
                myLines = Read(steps).GetEnumerator();
            }

            static IEnumerable<string> Read(object[] steps)
            {
                foreach (object step in steps)
                {
                    if (step is Action server)
                    {
                        server();
                        continue;
                    }
                    // A step that ends in "\n" also yields an empty last line. For example, "wait
                    // 1\nlist\n" reads as "wait 1", "list" and "".
                    foreach (string line in ((string)step).Split('\n'))
                    {
                        yield return line;
                    }
                }
            }

            /// <summary>
            /// Returning null ends the input, as TextReader does at its end.
            /// </summary>
            public override string ReadLine() => myLines.MoveNext() ? myLines.Current : null;
        }
    }
}
