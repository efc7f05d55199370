/*
 * Loads the skill rank CSV into a dictionary keyed by Rank and serves lookups, returning null for
 * an unknown rank; Init clears first so it can be rerun, but duplicate ranks in one file throw.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    public class SkillRankManager
    {
        public static SkillRankManager Instance = new SkillRankManager();
        private const string CsvFile = "Config/skill_rank.csv";

        Dictionary<int, SkillRankInfo> InfoDict = new Dictionary<int, SkillRankInfo>();

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<SkillRankInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                InfoDict.Add(info.Rank, info);
            }
        }

        public SkillRankInfo GetInfo(int Rank)
        {
            SkillRankInfo info = null;
            InfoDict.TryGetValue(Rank, out info);
            return info;
        }
    }
}
