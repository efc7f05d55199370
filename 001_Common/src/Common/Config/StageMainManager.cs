/*
 * Loads stage_main.csv rows as main stage details, links each both ways with its generic StageInfo
 * from StageManager, and indexes them by stage id and by Chapter. After loading, each chapter's
 * list is sorted by stage id, so GetInfosByChapter returns stages in id order. StageManager.Init
 * must run first.
 */
using MyUtils;
using System;
using System.Collections.Generic;

namespace Common
{
    public class StagePartInfoMain : StagePartInfo
    {
        public int Chapter;
        public bool KeyPoint;
    }

    public class StageMainManager
    {
        public static StageMainManager Instance = new StageMainManager();
        private string CsvFile = "stage_main.csv";

        Dictionary<int, StagePartInfoMain> InfoDict
            = new Dictionary<int, StagePartInfoMain>();

        Dictionary<int, List<StagePartInfoMain>> ChapterInfoDict
            = new Dictionary<int, List<StagePartInfoMain>>();

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<StagePartInfoMain>(
            CsvUtils.OpenCSVList("Config/" + CsvFile)))
            {
                var stageInfo = StageManager.Instance.GetInfo(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                InfoDict.Add(info.Id, info);

                // A chapter gets its list on first sight; rows may come in any order because the
                // lists are sorted afterwards.
                if (!ChapterInfoDict.TryGetValue(info.Chapter, out List<StagePartInfoMain> chapterInfoList))
                {
                    chapterInfoList = new List<StagePartInfoMain>();
                    ChapterInfoDict.Add(info.Chapter, chapterInfoList);
                }
                chapterInfoList.Add(info);
            }

            foreach (var kvp in ChapterInfoDict)
            {
                kvp.Value.Sort((x, y) =>
                {
                   // Ascending by id: ids 1003 and 1001 give 2, so 1001 sorts first; the
                   // subtraction overflows only if ids differ by more than int.MaxValue.
                   return x.Id - y.Id;
                });
            }
        }

        public StagePartInfoMain GetInfo(int stageId)
        {
            StagePartInfoMain info = null;
            InfoDict.TryGetValue(stageId, out info);
            return info;
        }

        public List<StagePartInfoMain> GetInfosByChapter(int chapter)
        {
            // Gives null for a chapter with no rows.
            ChapterInfoDict.TryGetValue(chapter, out List<StagePartInfoMain> infos);
            return infos;
        }

        public Dictionary<int, StagePartInfoMain> GetAllInfo()
        {
            // Exposes the live id index rather than a copy.
            return InfoDict;
        }

    }
}
