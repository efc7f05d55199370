using System;
using System.Collections.Concurrent;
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
    /// <summary>The client's network layer against the stand-in server.</summary>
    [Collection("Network")]
    public class NetworkTests : ServerTestBase
    {
        /// <summary>A request on a second, bare connection.</summary>
        static int Request(NetClient client, int key, MySerializable request, out MySerializable response)
        {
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
            client.Connect("127.0.0.1", ChannelManager.Instance.myCurrentServer.port, errCode => result = errCode, null);
            PumpUntil(() => result != null, client);
            Assert.Equal(ErrCode.Ok, result);
            return client;
        }

        [Fact]
        public void LoginFillsMainPlayerAndCurrentMapFromThePushes()
        {
            Assert.Equal(ErrCode.Ok, Login("net_login"));

            var player = MeManager.MainPlayer;
            Assert.NotNull(player);
            Assert.Equal(MeManager.Instance.PlayerId, player.Id);
            Assert.Equal(1000, player.GetItemAmount(Const.MoneyId));
            Assert.NotNull(player.GetItemById(1001).GetParam<ItemParamEquip>());
            Assert.True(player.GetMapData(MapType.Home).Active);

            var map = MeManager.Instance.CurrentMap;
            Assert.NotNull(map);
            Assert.Equal(MapType.Home, map.Info.MapType);
            Assert.Equal(Const.GetMapDefClassId(MapType.Home), map.Container.ClassId);
            Assert.Equal(player.GetMapData(MapType.Home).MapId, map.Container.Id);
            var me = map.Container.EntityDict.Values.Single(e => e.GetComponent<CharacterComponent>() != null);
            Assert.Equal(player.Id, me.GetComponent<CharacterComponent>().PlayerId);
            Assert.Equal(3, map.Container.EntityDict.Values.Count(e => e.GetComponent<HomeFurnitureComponent>() != null));
            Assert.Empty(myErrors);
        }

        [Fact]
        public void SecondLoginOfTheSameAccountGetsTheSamePlayer()
        {
            Assert.Equal(ErrCode.Ok, Login("net_again"));
            long playerId = MeManager.MainPlayer.Id;
            long mapId = MeManager.Instance.CurrentMapId;

            MeManager.Instance.ResetAll();
            Assert.Equal(ErrCode.Ok, Login("net_again"));

            Assert.Equal(playerId, MeManager.MainPlayer.Id);
            Assert.Single(MeManager.MainPlayer.Maps);
            Assert.Equal(mapId, MeManager.Instance.CurrentMap.Container.Id);
        }

        [Fact]
        public void WrongVersionComesBackWithItsErrorCode()
        {
            var client = Connect();
            var request = new AAALoginRequest { AccountType = "fast", Version = "0.9.0", AuthInfo = new FastLoginAuthInfo { Account = "net_version" } };

            Assert.Equal(ErrCode.ErrVersionNotMatch, Request(client, ReqType.AAA_LOGIN, request, out _));
            client.Close();
        }

        [Fact]
        public void UnknownRequestComesBackWithItsErrorCode()
        {
            Assert.Equal(ErrCode.Ok, Login("net_unknown"));
            int? result = null;

            MyNetwork.Instance.PlayerRPC(2999, null, (data, errCode) => result = errCode);
            PumpUntil(() => result != null);

            Assert.Equal(ErrCode.REQUEST_ERROR, result);
        }

        [Fact]
        public void DroppedConnectionReconnectsToTheSamePlayerOnItsMap()
        {
            Assert.Equal(ErrCode.Ok, Login("net_drop"));
            OperPlayerSwitchMap.DoOperation(MeManager.Instance.CurrentMap.Container.Id, MapType.World);
            PumpUntil(() => MeManager.Instance.CurrentMap != null && MeManager.Instance.CurrentMap.Info.MapType == MapType.World);
            long playerId = MeManager.MainPlayer.Id;
            int? reconnect = null;
            // what ReconnectProc does on a drop
            Action onDisconnect = () =>
            {
                MeManager.Instance.ResetPlayer();
                MeManager.Instance.IsConnecting = true;
                ConnectManager.Instance.DoReconnect(errCode => reconnect = errCode);
            };
            ConnectManager.Instance.OnPlayerDisconnect += onDisconnect;
            try
            {
                myServer.Drop(playerId);
                PumpUntil(() => reconnect != null);
            }
            finally
            {
                ConnectManager.Instance.OnPlayerDisconnect -= onDisconnect;
            }
            MeManager.Instance.IsConnecting = false;

            Assert.Equal(ErrCode.Ok, reconnect);
            Assert.Equal(playerId, MeManager.MainPlayer.Id);
            Assert.Equal(MapType.World, MeManager.Instance.CurrentMap.Info.MapType);
        }

        [Fact]
        public void ReconnectWhileTheServerIsDownComesBackWithConnectFailed()
        {
            Assert.Equal(ErrCode.Ok, Login("net_down"));
            int? reconnect = null;
            Action onDisconnect = () => ConnectManager.Instance.DoReconnect(errCode => reconnect = errCode);
            ConnectManager.Instance.OnPlayerDisconnect += onDisconnect;
            try
            {
                myServer.Stop();
                PumpUntil(() => reconnect != null);
            }
            finally
            {
                ConnectManager.Instance.OnPlayerDisconnect -= onDisconnect;
            }

            // one of the codes on which ReconnectProc retries
            Assert.Equal(ErrCode.ErrConnectFailed, reconnect);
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
            MeManager.Instance.OnLogout += onLogout;
            ConnectManager.Instance.OnPlayerDisconnect += onDisconnect;
            try
            {
                var other = Connect();
                var login = new AAALoginRequest { AccountType = "fast", Version = VersionManager.Instance.Version, AuthInfo = new FastLoginAuthInfo { Account = "net_kick" } };
                Assert.Equal(ErrCode.Ok, Request(other, ReqType.AAA_LOGIN, login, out MySerializable data));
                var response = (AAALoginResponse)data;
                Assert.Equal(playerId, response.PlayerId);
                var connect = new PMConnectRequest { PlayerId = response.PlayerId, Cookie = response.Cookie, Version = VersionManager.Instance.Version };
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
            Assert.False(disconnected);
        }
    }
}
