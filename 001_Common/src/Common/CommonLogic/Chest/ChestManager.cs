/*
 * Indexes chest.csv rows by ClassId and links each one to its item info in both directions.
 * ItemManager must therefore be initialized before Init runs.
 */
using System.Collections.Generic;

namespace Common
{
    public class ChestManager
    {
        private const string CsvFile = "chest.csv";
        
        public static ChestManager Instance = new ChestManager();

        private Dictionary<int, ChestInfo> InfoDict = new Dictionary<int, ChestInfo>();

        public void Init()
        {
            InfoDict.Clear();
        
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList("Config/" + CsvFile);
            List<ChestInfo> infoList = CsvUtils.Dict2ObjList<ChestInfo>(csvInfos);
            foreach (var info in infoList)
            {
                // A repeated ClassId throws here, before the item link is made.
                InfoDict.Add(info.ClassId, info);
                var itemInfo = ItemManager.Instance.GetInfo(info.ClassId);
                // The item info is used without a null check, so every chest ClassId needs an item
                // row.
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        public ChestInfo GetInfo(int classId)
        {
            InfoDict.TryGetValue(classId, out ChestInfo info);
            return info;
        }
    }
}
