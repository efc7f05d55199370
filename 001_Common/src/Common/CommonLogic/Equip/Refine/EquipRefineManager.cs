/*
 * Loads refine rows from equip_refine.csv keyed by Level. GetRefineInfo returns null for a level
 * with no row, and a repeated level throws while loading.
 */
using System.Collections.Generic;

namespace Common
{
    public class EquipRefineManager
    {
        private const string RefineCsvFile = "Config/equip_refine.csv";
        
        public static EquipRefineManager Instance = new EquipRefineManager();

        private Dictionary<int, EquipRefineInfo> RefineInfoDict = new Dictionary<int, EquipRefineInfo>();
        
        public void Init()
        {
            RefineInfoDict.Clear();
            
            List<Dictionary<string, object>> csvInfos = CsvUtils.OpenCSVList(RefineCsvFile);
            var infoList = CsvUtils.Dict2ObjList<EquipRefineInfo>(csvInfos);
            foreach (var info in infoList)
            {
                RefineInfoDict.Add(info.Level, info);
            }
        }

        public EquipRefineInfo GetRefineInfo(int level)
        {
            RefineInfoDict.TryGetValue(level, out EquipRefineInfo info);
            return info;
        }
    }
}
