/*
 * Loads furniture rows by ClassId and links each to its item info. It also indexes each row by the
 * FurnitureType taken from its entity prefab's HomeFurnitureComponent. ItemManager and
 * EntityManager must both be initialized before Init.
 */
using System.Collections.Generic;

namespace Common
{
    public class HomeFurnitureManager
    {
        private const string CsvFile = "home_furniture.csv";
        
        public static HomeFurnitureManager Instance = new HomeFurnitureManager();

        private Dictionary<int, HomeFurnitureInfo> InfoDict = new Dictionary<int, HomeFurnitureInfo>();
        
        // 索引
        private Dictionary<HomeFurnitureType, List<HomeFurnitureInfo>> TypedInfoDict 
            = new Dictionary<HomeFurnitureType, List<HomeFurnitureInfo>>();

        public void Init()
        {
            InfoDict.Clear();
            
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList("Config/" + CsvFile);
            List<HomeFurnitureInfo> infoList = CsvUtils.Dict2ObjList<HomeFurnitureInfo>(csvInfos);
            foreach (var info in infoList)
            {
                InfoDict.Add(info.ClassId, info);
                
                var itemInfo = ItemManager.Instance.GetInfo(info.ClassId);
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;

                // 索引
                var prefab = EntityManager.Instance.GetPrefab<HomeFurnitureComponent>(info.ClassId);
                // A row without that component stays in InfoDict, linked to its item, but is left
                // out of the type index.
                if (prefab == null)
                {
                    LogUtils.Error($"HomeFurnitureComponent不存在，entityId:{info.ClassId}");
                    continue;
                }
                info.FurnitureType = prefab.Info.FurnitureType;

                if (!TypedInfoDict.TryGetValue(info.FurnitureType, out var infos))
                {
                    infos = new List<HomeFurnitureInfo>();
                    TypedInfoDict.Add(info.FurnitureType, infos);
                }
                infos.Add(info);
            }
        }

        public HomeFurnitureInfo GetInfo(int classId)
        {
            InfoDict.TryGetValue(classId, out HomeFurnitureInfo info);
            return info;
        }

        public List<HomeFurnitureInfo> GetInfosByType(HomeFurnitureType type)
        {
            TypedInfoDict.TryGetValue(type, out List<HomeFurnitureInfo> infos);
            // Returns null for a type with no furniture. The list returned is the stored one, not
            // a copy.
            return infos;
        }
    }
}
