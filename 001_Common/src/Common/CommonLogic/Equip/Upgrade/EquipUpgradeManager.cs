/*
 * Loads level caps keyed by upgrade level, plus upgrade materials keyed first by equipment id and
 * then by target upgrade level. ItemParamEquip reads LevelLimit from here to cap an equipment's
 * level.
 */
using System.Collections.Generic;

namespace Common
{
    public class EquipUpgradeManager
    {
        private const string RankCsvFile = "Config/equip_upgrade.csv";
        private const string RankUpMatCsvFile = "Config/equip_upgrade_material.csv";
        
        public static EquipUpgradeManager Instance = new EquipUpgradeManager();

        private Dictionary<int, EquipUpgradeInfo> UpgradeInfoDict = new Dictionary<int, EquipUpgradeInfo>();
        private Dictionary<int, Dictionary<int, EquipUpgradeMatInfo>> UpgradeMatInfoDict = 
            new Dictionary<int, Dictionary<int, EquipUpgradeMatInfo>>();
        

        public void Init()
        {
            UpgradeInfoDict.Clear();
            UpgradeMatInfoDict.Clear();
            
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList(RankCsvFile);
            var upgradeInfoList = CsvUtils.Dict2ObjList<EquipUpgradeInfo>(csvInfos);
            foreach (var info in upgradeInfoList)
            {
                UpgradeInfoDict.Add(info.UpgradeLevel, info);
            }

            var matCsvInfos = CsvUtils.OpenCSVList(RankUpMatCsvFile);
            var upgradeMatInfoList = CsvUtils.Dict2ObjList<EquipUpgradeMatInfo>(matCsvInfos);
            foreach (var matInfo in upgradeMatInfoList)
            {
                // Groups rows by equipment id. A repeated (EquipId, UpgradeLevel) pair throws on
                // Add.
                UpgradeMatInfoDict.TryGetValue(matInfo.EquipId, out var dict);
                if (dict == null)
                {
                    dict = new Dictionary<int, EquipUpgradeMatInfo>();
                    UpgradeMatInfoDict.Add(matInfo.EquipId, dict);
                }
                dict.Add(matInfo.UpgradeLevel, matInfo);
            }
        }

        public EquipUpgradeInfo GetUpgradeInfo(int upgradeLevel)
        {
            UpgradeInfoDict.TryGetValue(upgradeLevel, out EquipUpgradeInfo info);
            return info;
        }
        
        /// <summary>
        /// 获取强化指定等级全部消耗材料 获取当前等级不包括理论等级
        /// </summary>
        public Dictionary<int, int> GetUpgradeAllMaterials(int itemId, int upgradeLevel)
        {
            var materials = new Dictionary<int, int>();
            // Starts at 2 because upgrade level 1 means not upgraded, and each level's row lists
            // the cost to reach it. Example: a target of 3 sums levels 2 and 3, so {A:5} plus
            // {A:3, B:1} gives {A:8, B:1}. A target of 1 or less gives an empty result. Each level
            // in the range must have a row.
            for (var level = 2; level <= upgradeLevel; level++)
            {
                var matInfo = GetUpgradeMatInfo(itemId, level);
                foreach (var pair in matInfo.Items)
                {
                    if (!materials.ContainsKey(pair.Key))
                    {
                        materials.Add(pair.Key, pair.Value);
                    }
                    else
                    {
                        materials[pair.Key] += pair.Value;
                    }
                }
            }
            return materials;
        }
        
        public EquipUpgradeMatInfo GetUpgradeMatInfo(int equipId, int upgradeLevel)
        {
            // Returns null if either the equipment id or the level is missing.
            if (!UpgradeMatInfoDict.TryGetValue(equipId, out Dictionary<int, EquipUpgradeMatInfo> dict))
            {
                return null;
            }
            if (!dict.TryGetValue(upgradeLevel, out EquipUpgradeMatInfo info))
            {
                return null;
            }
            return info;
        }
    }
}
