using System;
using System.Net;
using System.Net.Sockets;
using Common;
using GodNetClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>The client's network layer against the stand-in server.</summary>
    [Collection("Network")]
    public class NetworkTests : ServerTestBase
    {
        /// <summary>A request on a second, bare connection.</summary>
        static int Request(NetClient client, int key, MySerializable request, out MySerializable response)
        {
            // Stays null until the callback runs. The callback runs only from other.Update inside
            // PumpUntil, so the wait below both drives it and detects it.
            int? result = null;
            MySerializable data = null;
            client.Request(key, request, (d, errCode) =>
            {
                data = d;
                result = errCode;
            });
            PumpUntil(() => result != null, client);
            response = data;
            return result.Value;
        }

        NetClient Connect()
        {
            int? result = null;
            var client = new NetClient();
            // The port is the one the base constructor gave the in-process server.
            client.Connect("127.0.0.1", ChannelManager.Instance.myCurrentServer.port, errCode => result = errCode, null);
            PumpUntil(() => result != null, client);
            Assert.Equal(ErrCode.Ok, result);
            return client;
        }

        [Fact]
        public void ADroppedConnectionReconnectsToTheSamePlayerOnItsMap()
        {
            long playerId = 0;
            // The first string has no trailing newline, so the drop happens right after the last
            // wait, with the client on the world map. The lines after it run on the reconnected
            // client.
            string[] screens = Play("net_drop", ToMap + "click MainPanel/myWorldBtn/myButton\nwait 1", (Action)(() =>
            {
                playerId = MeManager.Instance.PlayerId;
                myServer.Drop(playerId);
            }), "wait 0.5\nclick MainPanel/myFlyBtn\nwait 0.5\nlist");

            Assert.DoesNotContain("MessageDialog", screens[0]);
            Assert.Contains("/3000(Clone) at (0.0, 10.0, 0.0)\n", screens[0]); // the fly goes through the new connection
            Assert.Equal(playerId, MeManager.Instance.PlayerId);
        }

        [Fact]
        public void AReconnectWhileTheServerIsDownRetriesThenLogsOutToTheLoginScreen()
        {
            // This overload keeps the errors rather than asserting none, because a run whose
            // server is gone logs errors; only ReconnectProc errors fail it. screens[0] is taken
            // eight seconds after the stop, and screens[1] two seconds later.
            string[] screens = Play("net_down", out string errors, ToMap, (Action)(() => myServer.Stop()), "wait 8\nlist\nwait 2\nlist");

            Assert.Contains("UIRoot/MessageDialog/myText \"正在重新连接\"\n", screens[0]);
            Assert.Contains("scene Login\n", screens[1]);
            // the Map scene's PlayerLevelText and PlayerLevelUpEffectHandle unsubscribe from MainPlayer, gone with the logout
            Assert.DoesNotContain("ReconnectProc", errors);
        }

        [Fact]
        public void LoginElsewhereKicksOutAndLogsOut()
        {
            Assert.Equal(ErrCode.Ok, Login("net_kick"));
            long playerId = MeManager.MainPlayer.Id;
            bool loggedOut = false;
            bool disconnected = false;
            Action onLogout = () => loggedOut = true;
            Action onDisconnect = () => disconnected = true;
            // Both handlers are removed in finally, because these managers are singletons that
            // later tests in the collection reuse.
            MeManager.Instance.OnLogout += onLogout;
            ConnectManager.Instance.OnPlayerDisconnect += onDisconnect;
            try
            {
                var other = Connect();
                var login = new AAALoginRequest { AccountType = "fast", Version = VersionManager.Instance.Version, AuthInfo = new FastLoginAuthInfo { Account = "net_kick" } };
                // This logs in the same account as the first client, so the answer names the same
                // player.
                Assert.Equal(ErrCode.Ok, Request(other, ReqType.AAA_LOGIN, login, out MySerializable data));
                var response = (AAALoginResponse)data;
                Assert.Equal(playerId, response.PlayerId);
                var connect = new PMConnectRequest { PlayerId = response.PlayerId, Cookie = response.Cookie, Version = VersionManager.Instance.Version };
                // Connecting with the new cookie is what kicks the first client. The pump then
                // waits for that client's logout event.
                Assert.Equal(ErrCode.Ok, Request(other, ReqType.PM_CONNECT, connect, out _));
                PumpUntil(() => loggedOut, other);
                other.Close();
            }
            finally
            {
                MeManager.Instance.OnLogout -= onLogout;
                ConnectManager.Instance.OnPlayerDisconnect -= onDisconnect;
            }

            Assert.Null(MeManager.MainPlayer);
            // The kick logs out without raising the disconnect event.
            Assert.False(disconnected);
        }
    }
}
