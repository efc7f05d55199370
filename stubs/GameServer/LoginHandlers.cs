// Stand-in for the game's server: login (AAA_LOGIN 1200) and player connect (PM_CONNECT 3000).
// AAA_LOGIN checks the version, finds or creates the account's player and hands out a cookie and the
// player server's address (this same listener). PM_CONNECT checks version and cookie, kicks out an older
// connection of the same player (PLAYER_KICK_OUT), then pushes PLAYER_CONNECT, the map's (the one the player
// is on, kept active when a connection drops, else the home) PLAYER_MAP_DATA_ADD (first time) and
// PLAYER_MAP_ACTIVE, and MAP_START with the map container.
// Left out: account types other than "fast", real authentication, bans, login queues, hot-update checks.
using System;
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>替身只有一个 PlayerManager</summary>
        const int PlayerManagerHandle = 1;

        private readonly Dictionary<string, Account> myAccounts = new Dictionary<string, Account>();
        private readonly Dictionary<long, Account> myPlayers = new Dictionary<long, Account>();
        private long myLastPlayerId = 10000;
        private long myLastMapId = 0;

        int AAALogin(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            AAALoginRequest request = data as AAALoginRequest;
            if (request == null || request.AuthInfo == null)
            {
                return ErrCode.REQUEST_ERROR;
            }
            int errCode = VersionManager.Instance.CheckVersion(request.Version);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            if (request.AccountType != LoginType.FAST)
            {
                return ErrCode.AAA_ACCOUNT_TYPE_UNSUPPORTED;
            }

            string key = request.AccountType + ":" + request.AuthInfo.Account;
            Account account;
            if (!myAccounts.TryGetValue(key, out account))
            {
                account = new Account();
                account.Player = PlayerFactory.Create(++myLastPlayerId);
                myAccounts.Add(key, account);
                myPlayers.Add(account.Player.Id, account);
                LogUtils.Info(string.Format("GameServer new player {0} for {1}", account.Player.Id, key));
            }
            account.Cookie = RandomUtils.Range(1, int.MaxValue);

            AAALoginResponse loginResponse = new AAALoginResponse();
            loginResponse.Ip = Ip;
            loginResponse.Port = myPort;
            loginResponse.Handle = PlayerManagerHandle;
            loginResponse.PlayerId = account.Player.Id;
            loginResponse.Cookie = account.Cookie;
            response = loginResponse;
            return ErrCode.Ok;
        }

        int PMConnect(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PMConnectRequest request = data as PMConnectRequest;
            if (request == null)
            {
                return ErrCode.REQUEST_ERROR;
            }
            int errCode = VersionManager.Instance.CheckVersion(request.Version);
            if (errCode != ErrCode.Ok)
            {
                return errCode;
            }
            Account account;
            if (!myPlayers.TryGetValue(request.PlayerId, out account))
            {
                return ErrCode.PLAYER_NOT_EXIST;
            }
            if (account.Cookie != request.Cookie)
            {
                return ErrCode.PLAYER_COOKIE_ERROR;
            }

            Connection old = account.Connection;
            if (old != null && old != connection)
            {
                LogUtils.Info(string.Format("GameServer player {0} logs in again, kick out {1}", account.Player.Id, old.Handle));
                old.Account = null;
                old.Push(MsgType.PLAYER_KICK_OUT, null);
                old.Shutdown();
            }
            account.Connection = connection;
            connection.Account = account;

            Player player = account.Player;
            PlayerConnectMsg connectMsg = new PlayerConnectMsg();
            connectMsg.Handle = connection.Handle;
            connectMsg.Player = player;
            connectMsg.Time = TimeManager.Instance.GetClientRealtime();
            connection.Push(MsgType.PLAYER_CONNECT, connectMsg);

            // 回到玩家所在的地图，没有就回家园
            PlayerMapData active = player.Maps.Find(mapData => mapData.Active);
            EnterMap(account, active != null ? active.MapType : MapType.Home);
            return ErrCode.Ok;
        }

        /// <summary>玩家进入某类地图：没有就建，激活，再推整个地图容器</summary>
        void EnterMap(Account account, MapType mapType)
        {
            Player player = account.Player;
            PlayerMapData mapData = player.GetMapData(mapType);
            if (mapData == null)
            {
                EcContainer map = MapFactory.Build(mapType, ++myLastMapId, player);
                account.Maps.Add(map.Id, map);
                mapData = new PlayerMapData();
                mapData.MapType = mapType;
                mapData.MapId = map.Id;
                mapData.ClassId = map.ClassId;
                player.AddMapData(mapData);
                account.Connection.Push(MsgType.PLAYER_MAP_DATA_ADD, mapData);
            }
            player.ActiveMap(mapData, account.Connection.Handle, 0);
            account.Connection.Push(MsgType.PLAYER_MAP_ACTIVE, new LongData { Val = mapData.MapId });

            MapStartMsg startMsg = new MapStartMsg();
            startMsg.Map = account.Maps[mapData.MapId];
            account.Connection.Push(MsgType.MAP_START, startMsg);
        }
    }
}
