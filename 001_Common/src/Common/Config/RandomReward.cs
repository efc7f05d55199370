/*
 * Loads random reward packages keyed by id, where each id is also an item id: every
 * RandomRewardInfo is linked both ways with that item's ItemInfo, so ItemManager must be
 * initialised first. A package lists its candidate items either as an explicit id list or as a
 * rank plus item types. GetItemListByPackage resolves a package into ItemInfo objects, preferring
 * the explicit ids and otherwise gathering rank-matched items of each listed type.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    public class RandomRewardInfo : ItemPartInfo
    {
        public int Id;

        public List<ItemType> ItemTypes;

        public int Rank;

        public List<int> IdList;

        public int MinCount;

        public int MaxCount;

        /// <summary>
        /// The base version accepts every item; being virtual, subclasses may narrow the set.
        /// </summary>
        public virtual bool FilterCollection(ItemInfo info)
        {
            return true;
        }
    }

    public class RandomRewardManager
    {
        public static RandomRewardManager Instance = new RandomRewardManager();

        const string myRandomRewardCsv = "Config/random_reward.csv";

        private Dictionary<int, RandomRewardInfo> RandomRewardDict = new Dictionary<int, RandomRewardInfo>();

        public void Init()
        {
            var list = CsvUtils.OpenCSV<int>(myRandomRewardCsv, "id");
            foreach (var itr in list)
            {
                RandomRewardInfo info = new RandomRewardInfo();
                info.Id = itr.Key;
                // item_type and rank are read together only when the item_type column exists;
                // otherwise ItemTypes stays null and Rank stays 0.
                if (itr.Value.ContainsKey("item_type"))
                {
                    info.ItemTypes = JsonUtils.FromJson<List<ItemType>>((string)itr.Value["item_type"]);
                    info.Rank = (int)itr.Value["rank"];
                }

                if (itr.Value.ContainsKey("ids"))
                {
                    info.IdList = JsonUtils.FromJson<List<int>>((string)itr.Value["ids"]);
                }

                info.MinCount = (int)itr.Value["count_min"];
                info.MaxCount = (int)itr.Value["count_max"];


                RandomRewardDict.Add(itr.Key, info);

                // The item lookup result is used without a null check, so ItemManager must already
                // hold an item with this id.
                var itemInfo = ItemManager.Instance.GetInfo(info.Id);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        public RandomRewardInfo GetRandomRewardInfo(int Id)
        {
            RandomRewardInfo info = null;
            RandomRewardDict.TryGetValue(Id, out info);
            return info;
        }

        public List<ItemInfo> GetItemListByPackage(int Id)
        {
            // The indexer throws KeyNotFoundException for an unknown id, unlike
            // GetRandomRewardInfo, which returns null.
            var config = RandomRewardDict[Id];

            // A non-empty explicit id list takes priority; a null or empty list falls through to
            // the rank and type lookup.
            if (null != config.IdList && config.IdList.Count > 0)
            {
                var list = new List<ItemInfo>();
                foreach (var itemId in config.IdList)
                {
                    var info = ItemManager.Instance.GetInfo(itemId);

                    list.Add(info);
                }

                return list;
            }
            else
            {
                List<ItemInfo> items = new List<ItemInfo>();
                // This branch needs ItemTypes, which Init sets only when item_type exists; each
                // type's rank-matched items are appended in type order, and types with no list are
                // skipped.
                foreach (var itemType in config.ItemTypes)
                {
                    var list = ItemManager.Instance.GetRankTypedItems(config.Rank, itemType);
                    if (null != list)
                    {
                        items.AddRange(list);
                    }
                }
                return items;
            }
        }
    }
}
