/*
 * Builds a lookup from item id to the ways that item can be obtained, then answers single-item
 * queries from it. Init reads three sources in order: merge formulas from ItemMergeManager, the
 * repeat rewards of every stage through StageManager and RewardRuleManager, and skill and skill
 * piece items from ItemManager, so those managers must be initialized first. Init never clears the
 * lookup, and the merge pass uses Dictionary.Add, so a second call throws as soon as any formula
 * exists. Ids in IgnoreItemId are removed last, so GetInfo returns null for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class ItemGetManager
    {
        public static ItemGetManager Instance = new ItemGetManager();

        /// <summary>
        /// 物品id->id获取信息
        /// </summary>
        private Dictionary<int, ItemGetInfo> GetInfoDict = new Dictionary<int, ItemGetInfo>();
        /// <summary>
        /// Item ids removed from the lookup after it is built, whatever sources they had.
        /// </summary>
        public List<int> IgnoreItemId = new List<int> { Money.JINBI, Money.YUXINHUN, Money.QICAI, Money.JINGSHENI, Money.JINGSHEN };

        public void Init()
        {
            // 合成
            foreach (var v in ItemMergeManager.Instance.GetAllFormula())
            {
                var info = new ItemGetInfo();
                info.Id = v.Key;
                // Merge entries carry no extra data, so the value half of the pair is null.
                info.ItemGetList.Add(new KeyValuePair<ItemGetType, object>(ItemGetType.ItemMerge, null));
                GetInfoDict.Add(v.Key, info);
            }

            // 地图
            var stageAllInfo = StageManager.Instance.GetAllInfo();
            // Reused for each normal stage to record which item ids already got an entry for that
            // stage.
            HashSet<int> ids = new HashSet<int>();
            foreach (var v in stageAllInfo)
            {
                if (v.Value.Type == StageType.SecretArea)
                {
                    // 秘境
                    foreach (var v2 in v.Value.RepeatAwards)
                    {
                        foreach (var v3 in RewardRuleManager.Instance.GetRewardRule(v2).IdList)
                        {
                            ItemGetInfo info;
                            if (!GetInfoDict.TryGetValue(v3, out info))
                            {
                                info = new ItemGetInfo();
                                info.Id = v3;
                                GetInfoDict.Add(v3, info);
                            }
                            // Secret area entries store the stage's element type rather than its
                            // id, and the Contains check below compares both halves, so two secret
                            // areas of the same element that drop the same item give one entry.
                            var elementType = (v.Value.PartInfo as StagePartInfoSecretArea).ElementType;
                            var kv = new KeyValuePair<ItemGetType, object>(ItemGetType.StageSecretArea, elementType);
                            if (!info.ItemGetList.Contains(kv))
                                info.ItemGetList.Add(kv);
                        }
                    }
                }
                else
                {
                    // Cleared per stage, so duplicates are removed only within one stage: item 5
                    // in two reward rules of stage 100 gets one Stage entry, while item 5 in
                    // stages 100 and 101 gets two.
                    ids.Clear();
                    foreach (var v2 in v.Value.RepeatAwards)
                    {
                        foreach (var v3 in RewardRuleManager.Instance.GetRewardRule(v2).IdList)
                        {
                            ItemGetInfo info;
                            if (!GetInfoDict.TryGetValue(v3, out info))
                            {
                                info = new ItemGetInfo();
                                info.Id = v3;
                                GetInfoDict.Add(v3, info);
                            }
                            if (!ids.Contains(v3))
                            {
                                ids.Add(v3);
                                info.ItemGetList.Add(new KeyValuePair<ItemGetType, object>(ItemGetType.Stage, v.Value.Id));
                            }
                        }
                    }
                }
            }

            // 转生
            List<ItemType> types = new List<ItemType>();
            // Every item whose type is a skill or skill piece type gets a Gacha entry; InfoDict
            // holds each class id once, so no duplicate check is needed here.
            types.AddRange(Const.SkillTypes);
            types.AddRange(Const.SkillPieceTypes);
            foreach (var v in ItemManager.Instance.InfoDict)
            {
                if (types.Contains(v.Value.ItemType))
                {
                    ItemGetInfo info;
                    if (!GetInfoDict.TryGetValue(v.Value.ClassId, out info))
                    {
                        info = new ItemGetInfo();
                        info.Id = v.Value.ClassId;
                        GetInfoDict.Add(v.Value.ClassId, info);
                    }
                    info.ItemGetList.Add(new KeyValuePair<ItemGetType, object>(ItemGetType.Gacha, null));
                }
            }

            foreach (var v in IgnoreItemId)
            {
                GetInfoDict.Remove(v);
            }
        }

        /// <summary>
        /// Returns null when the item has no recorded source or was removed as ignored.
        /// </summary>
        public ItemGetInfo GetInfo(int itemId)
        {
            GetInfoDict.TryGetValue(itemId, out var itemGetInfo);
            return itemGetInfo;
        }
    }
}
