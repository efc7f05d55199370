// Stand-in for the game's server: an account with its one player, kept in memory only.
// Left out: the database (PetaPoco/MongoDB in the original), several players per account, bans.
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public class Account
    {
        public Player Player;
        /// <summary>AAA 登录时发给客户端，PM_CONNECT 时核对</summary>
        public int Cookie;
        /// <summary>在线连接；离线为 null</summary>
        public Connection Connection;
        /// <summary>玩家的地图容器，mapId → container</summary>
        public Dictionary<long, EcContainer> Maps = new Dictionary<long, EcContainer>();
    }
}
