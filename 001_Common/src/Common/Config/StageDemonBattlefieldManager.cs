/*
 * Holds details for demon battlefield stages from stage_demon_battlefield.csv: each row becomes a
 * StagePartInfoDemonBattlefield linked both ways with its generic StageInfo, and its six numbered
 * reward id and count pairs are folded into HangUpReward. Rows are indexed by stage id and by
 * Layer, the latter in a SortedDictionary so GetAllLayerInfo iterates layers in ascending order.
 * StageManager.Init must run first.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{

    public class StagePartInfoDemonBattlefield : StagePartInfo
    {
        /// <summary>
        /// 魔窟挂机奖励
        /// </summary>
        public Dictionary<int, float> HangUpReward;

        public int Layer;

        public int RewardId1;
        public float RewardCount1;

        public int RewardId2;
        public float RewardCount2;

        public int RewardId3;
        public float RewardCount3;

        public int RewardId4;
        public float RewardCount4;

        public int RewardId5;
        public float RewardCount5;

        public int RewardId6;
        public float RewardCount6;
    }

    public class StageDemonBattlefieldManager
    {
        public static StageDemonBattlefieldManager Instance = new StageDemonBattlefieldManager();
        /// <summary>
        /// File name only; Init prefixes the Config folder.
        /// </summary>
        private string CsvFile = "stage_demon_battlefield.csv";

        Dictionary<int, StagePartInfoDemonBattlefield> InfoDict
            = new Dictionary<int, StagePartInfoDemonBattlefield>();

        SortedDictionary<int, StagePartInfoDemonBattlefield> Layer2InfoDict
            = new SortedDictionary<int, StagePartInfoDemonBattlefield>();

        public void Init()
        {
            // Only InfoDict is cleared; Layer2InfoDict keeps earlier entries, so a second Init
            // throws when it re-adds a layer.
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<StagePartInfoDemonBattlefield>(
            CsvUtils.OpenCSVList("Config/" + CsvFile)))
            {
                // Each row's Id must already be a loaded stage, since the result is used without a
                // null check.
                var stageInfo = StageManager.Instance.GetInfo(info.Id);
                stageInfo.PartInfo = info;
                info.Info = stageInfo;

                info.HangUpReward = new Dictionary<int, float>();
                // Only positive counts make an entry: e.g. RewardId1 = 3 with RewardCount1 = 0.5
                // adds 3 → 0.5, while RewardCount2 = 0 adds nothing. Two positive pairs with the
                // same id make Add throw.
                if (info.RewardCount1 > 0) { info.HangUpReward.Add(info.RewardId1, info.RewardCount1); }
                if (info.RewardCount2 > 0) { info.HangUpReward.Add(info.RewardId2, info.RewardCount2); }
                if (info.RewardCount3 > 0) { info.HangUpReward.Add(info.RewardId3, info.RewardCount3); }
                if (info.RewardCount4 > 0) { info.HangUpReward.Add(info.RewardId4, info.RewardCount4); }
                if (info.RewardCount5 > 0) { info.HangUpReward.Add(info.RewardId5, info.RewardCount5); }
                if (info.RewardCount6 > 0) { info.HangUpReward.Add(info.RewardId6, info.RewardCount6); }

                InfoDict.Add(info.Id, info);

                // Layer must be unique across rows, or Add throws.
                Layer2InfoDict.Add(info.Layer, info);
            }
        }

        public StagePartInfoDemonBattlefield GetInfo(int stageId)
        {
            StagePartInfoDemonBattlefield info = null;
            InfoDict.TryGetValue(stageId, out info);
            return info;
        }

        public StagePartInfoDemonBattlefield GetInfoByLayer(int layer)
        {
            Layer2InfoDict.TryGetValue(layer, out StagePartInfoDemonBattlefield info);
            return info;
        }

        public SortedDictionary<int, StagePartInfoDemonBattlefield> GetAllLayerInfo()
        {
            // Returns the live dictionary, so changes by the caller alter this manager's index.
            return Layer2InfoDict;
        }
    }
}
