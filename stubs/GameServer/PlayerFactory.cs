// Stand-in for the game's server: a new account's player. It keeps the defaults that Player gives
// (Jianxiu, Duanti, level 1, icon "1", no name) and awards a few starting items with Player.Award,
// each at Player.NewItemIndex() and with the params its config generates (EquipInfo for equips).
// Left out: name choice, profession choice, the original's starting package (unknown; this one is made up).
using System;
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public static class PlayerFactory
    {
        /// <summary>初始物品：物品 id → 数量</summary>
        static readonly List<KeyValuePair<int, int>> ourStartItems = new List<KeyValuePair<int, int>>
        {
            new KeyValuePair<int, int>(Const.MoneyId, 1000),
            new KeyValuePair<int, int>(Const.DiamonId, 100),
            new KeyValuePair<int, int>(1001, 1),
        };

        public static Player Create(long id)
        {
            Player player = new Player();
            player.Id = id;
            player.CreateTime = TimeManager.TickToTime(DateTime.UtcNow.Ticks);

            List<AwardData> awards = new List<AwardData>();
            foreach (KeyValuePair<int, int> item in ourStartItems)
            {
                awards.Add(NewAward(player, item.Key, item.Value));
            }
            AwardSourceData source = new AwardSourceData();
            source.SourceOperate = SourceOperate.PlayerInit;
            player.Award(awards, source);
            return player;
        }

        /// <summary>一份新物品：新的背包索引，带上配置生成的参数</summary>
        static AwardData NewAward(Player player, int itemId, int amount)
        {
            ItemData item = new ItemData();
            item.Id = itemId;
            ItemInfo info = ItemManager.Instance.GetInfo(itemId);
            if (info.PartInfo != null)
            {
                info.PartInfo.GenerateItemParams(item);
            }

            AwardData award = new AwardData();
            award.Index = player.NewItemIndex();
            award.Id = itemId;
            award.Amount = amount;
            award.ParamDict = item.ParamDict;
            return award;
        }
    }
}
