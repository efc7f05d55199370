/*
 * Loads achievement rows from achievement.csv into a lookup by id and a lookup by group. Each
 * group's list is sorted so that rows with lower completion counts come first. Init must run
 * before GetInfo or TryGetGroupInfos; it clears both lookups first, so calling it again reloads
 * them.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class AchievementManager
    {
        private const string CsvFile = "achievement.csv";
        
        public static AchievementManager Instance = new AchievementManager();

        public Dictionary<int, AchievementInfo> InfoDict = new Dictionary<int, AchievementInfo>();

        public Dictionary<int, List<AchievementInfo>> GroupInfoDict = new Dictionary<int, List<AchievementInfo>>();

        public void Init()
        {
            InfoDict.Clear();
            GroupInfoDict.Clear();
            var csvInfos = CsvUtils.OpenCSVList("Config/" + CsvFile);
            var infoList = CsvUtils.Dict2ObjList<AchievementInfo>(csvInfos);
            foreach (var info in infoList)
            {
                // A repeated achievement id throws here.
                InfoDict.Add(info.Id, info);
                if (!GroupInfoDict.ContainsKey(info.GroupId))
                {
                    GroupInfoDict.Add(info.GroupId, new List<AchievementInfo>());
                }
                GroupInfoDict[info.GroupId].Add(info);
            }

            // 排序
            foreach (var kv in GroupInfoDict)
            {
                kv.Value.Sort(SortInGroup);
            }
        }

        private int SortInGroup(AchievementInfo info1, AchievementInfo info2)
        {
            // Orders by CompleteTimes, then by TaskClassId. The 1000 multiplier lets the count
            // difference dominate while task class ids differ by less than 1000. Example: (times
            // 5, class 3) against (times 10, class 1) gives -5000 + 2 = -4998, so the first row
            // sorts earlier.
            return (info1.CompleteTimes - info2.CompleteTimes) * 1000 + (info1.TaskClassId - info2.TaskClassId);
        }

        public AchievementInfo GetInfo(int id)
        {
            InfoDict.TryGetValue(id, out AchievementInfo info);
            return info;
        }

        public bool TryGetGroupInfos(int groupId, out List<AchievementInfo> infoList)
        {
            return GroupInfoDict.TryGetValue(groupId, out infoList);
        }
    }
}
