// Stand-in for the game's server: a new account's player. It keeps the defaults that Player gives
// (Jianxiu, Duanti, level 1, icon "1"), takes the default name 道友{id}, and awards the starting items of reward_config row 1
// with Player.Award (Awards.NewAward: index and params as the configs give).
// Left out: name choice, profession choice.
using System;
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public static class PlayerFactory
    {
        /// <summary>新玩家的初始物品：reward_config 的这一行</summary>
        const int StartRewardId = 1;

        public static Player Create(long id)
        {
            Player player = new Player();
            player.Id = id;
            player.Name = "道友" + id;
            player.CreateTime = TimeManager.Instance.GetClientRealtime();
            player.LastDemonBattlefieldHangUpRewardTime = player.CreateTime; // 魔晶战场的挂机从创建时算起（客户端按它显示挂机时长）

            AwardSourceData source = Awards.Source(SourceOperate.PlayerInit);
            foreach (KeyValuePair<int, int> item in RewardConfigManager.Instance.GetReward(StartRewardId))
            {
                player.Award(new List<AwardData> { Awards.NewAward(player, item.Key, item.Value) }, source);
            }
            return player;
        }
    }
}
