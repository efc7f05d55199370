/*
 * Loads every item row from CSV, then precomputes, for each time window between time-limit
 * boundaries, which items are available, grouped by type, by rank, and by rank and type. Init must
 * run after TimeLimitManager is loaded, since the window boundaries and availability checks come
 * from it. Queries call GetConfig, which picks the window for the current TimeManager time, so
 * results follow the clock without rebuilding. Returned lists are the cached lists themselves, and
 * lookups return null rather than an empty list when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
    /// <summary>
    /// Item groupings valid for one time window; filled only by ItemManager.Init.
    /// </summary>
    class TimeLimitConfig
    {
        /// <summary>
        /// Droppable items only, grouped by rank.
        /// </summary>
        public Dictionary<int, List<ItemInfo>> myRankItems = new Dictionary<int, List<ItemInfo>>();
        /// <summary>
        /// Droppable items by rank then by type, where ItemType.None holds every droppable item of
        /// that rank.
        /// </summary>
        public Dictionary<int, Dictionary<ItemType, List<ItemInfo>>> myRankTypedItems = new Dictionary<int, Dictionary<ItemType, List<ItemInfo>>>();
        /// <summary>
        /// All available items by type, droppable or not, each list sorted by ItemSortRule.
        /// </summary>
        public Dictionary<ItemType, List<ItemInfo>> myTypedItems = new Dictionary<ItemType, List<ItemInfo>>();
    }

    public class ItemManager
    {
        public static ItemManager Instance = new ItemManager();

        private const string CsvFile = "Config/item.csv";

        public Dictionary<int, ItemInfo> InfoDict = new Dictionary<int, ItemInfo>();
        /// <summary>
        /// Keyed by each window's end time converted by TimeManager.TickToTime, added in ascending
        /// order.
        /// </summary>
        private Dictionary<long, TimeLimitConfig> myTimeLimitConfig = new Dictionary<long, TimeLimitConfig>();

        public void Init()
        {
            InfoDict.Clear();
            myTimeLimitConfig.Clear();

            var infoDictList = CsvUtils.OpenCSVList(CsvFile);
            var infoList = CsvUtils.Dict2ObjList<ItemInfo>(infoDictList);
            foreach (var v in infoList)
            {
                v.OnLoaded();
                InfoDict.Add(v.ClassId, v);
            }

            // 限时配置的时间分段点
            var timePoints = new List<DateTime>();
            timePoints.Add(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            timePoints.Add(DateTime.UtcNow);
            timePoints.Add(new DateTime(2050, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            foreach (var v in TimeLimitManager.Instance.myCollectionLimitConfig)
            {
                if (v.Value.HasEnableTime && !timePoints.Contains(v.Value.EnableTime))
                    timePoints.Add(v.Value.EnableTime);
                if (v.Value.HasDisableTime && !timePoints.Contains(v.Value.DisableTime))
                    timePoints.Add(v.Value.DisableTime);
            }
            timePoints.Sort();

            for (int i = 0; i < timePoints.Count - 1; i++)
            {
                // Availability is tested at the window's midpoint rather than at its edges, so an
                // item enabled or disabled exactly at a boundary is classified unambiguously.
                // Example: boundaries at ticks 100 and 300 give a test time at tick 200.
                var midTime = timePoints[i] + new TimeSpan((timePoints[i + 1] - timePoints[i]).Ticks / 2L);
                var config = new TimeLimitConfig();
                var typedItems = config.myTypedItems;
                var rankItems = config.myRankItems;
                var rankTypedItems = config.myRankTypedItems;
                foreach (var v in InfoDict)
                {
                    var info = v.Value;
                    if (TimeLimitManager.Instance.IsItemLimit(info.ClassId, midTime))
                        continue;

                    if (!typedItems.TryGetValue(info.ItemType, out var list))
                    {
                        list = new List<ItemInfo>();
                        typedItems.Add(info.ItemType, list);
                    }
                    list.Add(info);

                    // Only droppable items enter the rank groupings.
                    if (info.CanDrop)
                    {
                        if (!rankItems.TryGetValue(info.Rank, out list))
                        {
                            list = new List<ItemInfo>();
                            rankItems.Add(info.Rank, list);
                        }
                        list.Add(info);
                        AddToTypedDict(info, GetTypedDictByRank(info.Rank, rankTypedItems));
                    }
                }

                // Only the type lists are sorted; rank lists keep InfoDict enumeration order.
                foreach (var v in typedItems)
                {
                    v.Value.Sort(ItemSortRule);
                }

                myTimeLimitConfig.Add(TimeManager.TickToTime(timePoints[i + 1].Ticks), config);
            }
        }

        /// <summary>
        /// Gets or creates the per-type dictionary for one rank.
        /// </summary>
        private Dictionary<ItemType, List<ItemInfo>> GetTypedDictByRank(int rank, Dictionary<int, Dictionary<ItemType, List<ItemInfo>>> dict)
        {
            if (!dict.TryGetValue(rank, out var typedDict))
            {
                typedDict = new Dictionary<ItemType, List<ItemInfo>>();
                dict.Add(rank, typedDict);
            }
            return typedDict;
        }

        /// <summary>
        /// Adds the item under its own type and under ItemType.None, so None holds every item added
        /// to this dictionary; the list returned is the None list.
        /// </summary>
        private List<ItemInfo> AddToTypedDict(ItemInfo info, Dictionary<ItemType, List<ItemInfo>> typedDict)
        {
            if (!typedDict.TryGetValue(info.ItemType, out var list))
            {
                list = new List<ItemInfo>();
                typedDict.Add(info.ItemType, list);
            }
            list.Add(info);

            // None 类型保存全部
            if (!typedDict.TryGetValue(ItemType.None, out list))
            {
                list = new List<ItemInfo>();
                typedDict.Add(ItemType.None, list);
            }
            list.Add(info);
            return list;
        }

        public ItemInfo GetInfo(int id)
        {
            InfoDict.TryGetValue(id, out var itemInfo);
            return itemInfo;
        }

        /// <summary>
        /// Scans windows in insertion order and returns the first whose end key is later than now.
        /// </summary>
        private TimeLimitConfig GetConfig()
        {
            long now = TimeManager.Instance.GetTime();
            foreach (var v in myTimeLimitConfig)
            {
                if (now < v.Key)
                    return v.Value;
            }
            return myTimeLimitConfig[myTimeLimitConfig.Count - 1];
        }

        /// <summary>
        /// 按掉落品质排序的配置，可掉落的才按此排序（合计有可能为空list）
        /// </summary>
        /// <param name="rank"></param>
        /// <returns></returns>
        public List<ItemInfo> GetItemsByRank(int rank)
        {
            GetConfig().myRankItems.TryGetValue(rank, out var list);
            return list;
        }

        /// <summary>
        /// 按掉落品质 + 类型排序，可掉落的才按此排序（合计有可能为空list）
        /// </summary>
        /// <param name="rank"></param>
        /// <returns></returns>
        public Dictionary<ItemType, List<ItemInfo>> GetTypedItemsByRank(int rank)
        {
            GetConfig().myRankTypedItems.TryGetValue(rank, out var dict);
            return dict;
        }

        /// <summary>
        /// 按掉落品质 + 类型排序，可掉落的才按此排序（合计有可能为空list）
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ItemInfo> GetRankTypedItems(int rank, ItemType type)
        {
            // Null when no droppable item has this rank, or when none of that rank has the type.
            var dict = GetTypedItemsByRank(rank);
            if (dict == null)
            {
                return null;
            }

            dict.TryGetValue(type, out var list);
            return list;
        }

        /// <summary>
        /// Combines the rank, money price and class id differences with weights 10000000, 100 and
        /// 1. Example: equal ranks, prices 5 and 3, class ids 10 and 12 give 200 - 2 = 198, so x
        /// sorts after y.
        /// </summary>
        private int ItemSortRule(ItemInfo xInfo, ItemInfo yInfo)
        {
            return (xInfo.Rank - yInfo.Rank) * 10000000
                + (xInfo.GetPrice(ItemType.Money) - yInfo.GetPrice(ItemType.Money)) * 100
                + xInfo.ClassId - yInfo.ClassId;
        }

        /// <summary>
        /// 按全局排序
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ItemInfo> GetItemsByType(ItemType type)
        {
            // Includes non-droppable items; ItemType.None returns only items whose own type is
            // None, unlike the rank dictionaries.
            GetConfig().myTypedItems.TryGetValue(type, out var list);
            return list;
        }
    }
}
