// Stand-in for the game's server: giving items (Player.Award, then PLAYER_AWARD to the client; a level change
// that they make goes to the PlayerLevel tasks) and rolling a reward rule (RewardRuleConfig) with the pity counters that Player keeps.
// Left out: the original's roll (unknown). This one: a rule hits with its Percent, or for sure once
// PercentMininum rolls in a row have missed; a hit picks an id by weight (WeightRandomSelector), from the
// ids of a quality whose QualityMininum count of rolls without it is reached, or from the ids whose
// IndexMininum count is reached, when there are such.
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace GameServer
{
    public static class Awards
    {
        /// <summary>一份物品：可叠加且已有的用原索引，否则用新索引；不可重复且已有的折成 AgioItemId</summary>
        public static AwardData NewAward(Player player, int itemId, int amount)
        {
            ItemInfo info = ItemManager.Instance.GetInfo(itemId);
            AwardData award = new AwardData();
            award.Id = itemId;
            award.Amount = amount;
            ItemData owned = player.GetItemById(itemId);
            if (owned != null && !info.CanRepeat && info.AgioItemId != 0)
            {
                award.Agiotage = info.AgioAmount * amount;
                award.AgiotageId = info.AgioItemId;
                ItemData agio = player.GetItemById(info.AgioItemId);
                award.Index = agio != null ? agio.ItemIndex : player.NewItemIndex();
                return award;
            }
            if (owned != null && info.CanOverlap)
            {
                award.Index = owned.ItemIndex;
                return award;
            }
            ItemData item = new ItemData();
            item.Id = itemId;
            if (info.PartInfo != null)
            {
                info.PartInfo.GenerateItemParams(item);
            }
            award.Index = player.NewItemIndex();
            award.ParamDict = item.ParamDict;
            return award;
        }

        /// <summary>按顺序发给玩家（同一物品合在一处），推送 PLAYER_AWARD；返回发出的消息</summary>
        public static PlayerAwardMsg Give(Account account, IEnumerable<KeyValuePair<int, int>> items, AwardSourceData source)
        {
            int level = account.Player.Level;
            PlayerAwardMsg msg = new PlayerAwardMsg();
            msg.SourceData = source;
            foreach (KeyValuePair<int, int> item in items)
            {
                // 逐个加入，后一份才看得见前一份占的索引
                AwardData award = NewAward(account.Player, item.Key, item.Value);
                account.Player.Award(new List<AwardData> { award }, source);
                msg.DataList.Add(award);
            }
            if (account.Connection != null)
            {
                account.Connection.Push(MsgType.PLAYER_AWARD, msg);
            }
            ReportLevel(account, level);
            return msg;
        }

        /// <summary>修为让等级变了就报给 PlayerLevel 任务</summary>
        public static void ReportLevel(Account account, int oldLevel)
        {
            if (account.Player.Level != oldLevel)
            {
                Tasks.Reach(account, "PlayerLevel", account.Player.Level);
            }
        }

        public static AwardSourceData Source(SourceOperate operate)
        {
            AwardSourceData source = new AwardSourceData();
            source.SourceOperate = operate;
            return source;
        }

        /// <summary>掷一次奖励规则；没中为空</summary>
        public static List<KeyValuePair<int, int>> Roll(Player player, int ruleId)
        {
            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();
            RewardRuleConfig rule = RewardRuleManager.Instance.GetRewardRule(ruleId);
            int misses = player.GetRewardPercentAtTimes(ruleId);
            if (RandomUtils.Range(0f, 1f) >= rule.Percent && (rule.PercentMininum <= 0 || misses + 1 < rule.PercentMininum))
            {
                player.SetRewardPercentAtTimes(ruleId, misses + 1);
                return result;
            }
            player.SetRewardPercentAtTimes(ruleId, 0);

            Dictionary<Quality, int> qualityTimes = player.GetRewardQualityAtTimes(ruleId) ?? new Dictionary<Quality, int>();
            List<int> indexTimes = player.GetRewardAtTimes(ruleId) ?? new List<int>();
            while (indexTimes.Count < rule.IdList.Count)
            {
                indexTimes.Add(0);
            }
            List<int> due = new List<int>();
            foreach (KeyValuePair<Quality, int> min in rule.QualityMininum ?? new Dictionary<Quality, int>())
            {
                qualityTimes.TryGetValue(min.Key, out int times);
                if (times + 1 >= min.Value)
                {
                    due.AddRange(Enumerable.Range(0, rule.IdList.Count).Where(i => ItemManager.Instance.GetInfo(rule.IdList[i]).Quality >= min.Key));
                }
            }
            for (int i = 0; rule.IndexMininum != null && i < rule.IndexMininum.Count && i < rule.IdList.Count; i++)
            {
                if (rule.IndexMininum[i] > 0 && indexTimes[i] + 1 >= rule.IndexMininum[i])
                {
                    due.Add(i);
                }
            }
            int index = due.Count > 0
                ? new WeightRandomSelector(due, due.Select(i => rule.WeightList[i]).ToList()).Select()
                : rule.IdList.IndexOf(rule.Selector.Select());
            if (index < 0)
            {
                return result;
            }

            Quality quality = ItemManager.Instance.GetInfo(rule.IdList[index]).Quality;
            foreach (Quality q in (rule.QualityMininum ?? new Dictionary<Quality, int>()).Keys)
            {
                qualityTimes.TryGetValue(q, out int times);
                qualityTimes[q] = quality >= q ? 0 : times + 1;
            }
            for (int i = 0; i < indexTimes.Count; i++)
            {
                indexTimes[i] = i == index ? 0 : indexTimes[i] + 1;
            }
            player.SetRewardQualityAtTimes(ruleId, qualityTimes);
            player.SetRewardAtTimes(ruleId, indexTimes);
            result.Add(new KeyValuePair<int, int>(rule.IdList[index], rule.CountList[index]));
            return result;
        }

        /// <summary>掷一组规则</summary>
        public static List<KeyValuePair<int, int>> Roll(Player player, IEnumerable<int> ruleIds)
        {
            return ruleIds.SelectMany(id => Roll(player, id)).ToList();
        }
    }
}
