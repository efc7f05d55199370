/*
 * Loads per-level exp costs and exp-material values from two CSV files. A level's Exp is the
 * amount spent to reach it from the level below, as ItemParamEquip.CalcNextLevelAndExp uses it.
 * Material Exp values turn consumed items into exp, and a repeated level or material id throws on
 * load.
 */
using System.Collections.Generic;

namespace Common
{
    public class EquipLevelUpManager
    {
        private const string LevelCsvFile = "Config/equip_level_up.csv";
        private const string LevelUpMatCsvFile = "Config/equip_level_up_material.csv";
        
        public static EquipLevelUpManager Instance = new EquipLevelUpManager();

        private Dictionary<int, EquipLevelInfo>    LevelInfoDict    = new Dictionary<int, EquipLevelInfo>();
        private Dictionary<int, EquipLevelMatInfo> LevelMatInfoDict = new Dictionary<int, EquipLevelMatInfo>();
        
        public void Init()
        {
            LevelInfoDict.Clear();
            LevelMatInfoDict.Clear();
            
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList(LevelCsvFile);
            var infoList = CsvUtils.Dict2ObjList<EquipLevelInfo>(csvInfos);
            foreach (var info in infoList)
            {
                LevelInfoDict.Add(info.Level, info);
            }

            var matCsvInfos = CsvUtils.OpenCSVList(LevelUpMatCsvFile);
            var matInfoList = CsvUtils.Dict2ObjList<EquipLevelMatInfo>(matCsvInfos);
            foreach (var matInfo in matInfoList)
            {
                LevelMatInfoDict.Add(matInfo.Id, matInfo);
            }
        }

        public EquipLevelInfo GetLevelInfo(int level)
        {
            LevelInfoDict.TryGetValue(level, out EquipLevelInfo info);
            return info;
        }

        /// <summary>
        /// 获取该等级所有经验值
        /// </summary>
        public int GetLevelAllExp(int targetLevel)
        {
            var exp = 0;
            // Sums Exp for levels 1 through targetLevel inclusive. Example: costs 0, 100 and 200
            // give 300 for level 3. Every level in the range must exist.
            for (int level = 1; level <= targetLevel; level++)
            {
                var info = GetLevelInfo(level);
                exp += info.Exp;
            }
            return exp;
        }
        
        public EquipLevelMatInfo GetLevelMatInfo(int id)
        {
            LevelMatInfoDict.TryGetValue(id, out EquipLevelMatInfo info);
            return info;
        }

        public List<EquipLevelMatInfo> GetAllLevelUpMatInfo()
        {
            var list = new List<EquipLevelMatInfo>();
            // Returns a new list, so callers can change it without touching the lookup.
            list.AddRange(LevelMatInfoDict.Values);
            return list;
        }

        /// <summary>
        /// 计算经验材料加成的经验
        /// </summary>
        public int CalcLevelMatAddExp(Player player, Dictionary<int, int> materials)
        {
            if (materials == null || materials.Count == 0)
            {
                return 0;
            }

            var exp = 0;
            foreach (var pair in materials)
            {
                // 加经验值
                var item = player.GetItem(pair.Key);
                var matInfo = GetLevelMatInfo(item.Id);
                if (matInfo != null)
                {
                    // Items without a material row add nothing. Example: 2 of a 100-exp item and 3
                    // of a 50-exp item give 350.
                    exp += matInfo.Exp * pair.Value;
                }
            }
            return exp;
        }


    }
}
