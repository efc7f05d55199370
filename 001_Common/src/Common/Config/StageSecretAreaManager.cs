/*
 * Loads stage_secret_area.csv as secret-area stage details, links each both ways with its
 * StageInfo, and indexes them by stage id and by ElementType. Once all rows are read, each
 * element's list is sorted by StageLevel, so GetInfosByElementType returns stages from lowest to
 * highest level, or null for an element with none. StageManager.Init must run first.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    public class StagePartInfoSecretArea : StagePartInfo
    {
        public int StageLevel;
        public ElementType ElementType;
        public int RecommendLevel;
    }

    public class StageSecretAreaManager
    {
        public static StageSecretAreaManager Instance = new StageSecretAreaManager();
        private string CsvFile = "stage_secret_area.csv";

        Dictionary<int, StagePartInfoSecretArea> InfoDict
            = new Dictionary<int, StagePartInfoSecretArea>();

        Dictionary<ElementType, List<StagePartInfoSecretArea>> ElementInfoDict
            = new Dictionary<ElementType, List<StagePartInfoSecretArea>>();

        public void Init()
        {
            // Only InfoDict is cleared; ElementInfoDict keeps its lists, so rerunning Init would
            // append the rows again.
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<StagePartInfoSecretArea>(
            CsvUtils.OpenCSVList("Config/" + CsvFile)))
            {
                // Row Id must be a loaded stage; the lookup result is used directly.
                var stageInfo = StageManager.Instance.GetInfo(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                InfoDict.Add(info.Id, info);

                if (!ElementInfoDict.TryGetValue(info.ElementType, out List<StagePartInfoSecretArea> elementInfoList))
                {
                    elementInfoList = new List<StagePartInfoSecretArea>();
                    ElementInfoDict.Add(info.ElementType, elementInfoList);
                }
                elementInfoList.Add(info);
            }

            foreach (var kvp in ElementInfoDict)
            {
                kvp.Value.Sort((x, y) =>
                {
                   // Ascending by StageLevel: levels 3 and 1 give 2, so level 1 comes first.
                   // List.Sort is not stable, so stages with equal levels may come out in any
                   // order.
                   return x.StageLevel - y.StageLevel;
                });
            }
        }

        public StagePartInfoSecretArea GetInfo(int stageId)
        {
            StagePartInfoSecretArea info = null;
            InfoDict.TryGetValue(stageId, out info);
            return info;
        }

        public List<StagePartInfoSecretArea> GetInfosByElementType(ElementType elementType)
        {
            ElementInfoDict.TryGetValue(elementType, out List<StagePartInfoSecretArea> infos);
            return infos;
        }
    }
}
