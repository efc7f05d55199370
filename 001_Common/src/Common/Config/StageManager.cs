/*
 * Defines the generic stage record StageInfo, the StagePartInfo base that per-kind stage managers
 * attach through PartInfo, and StageEntryInfo rows for spawn points. StageManager.Init loads
 * stage.csv into an id index, fills each stage's Monsters from StageMonsterManager, then reads
 * stage_entry.csv and groups entry positions and directions into one FactionInfo per faction on
 * each stage. StageMonsterManager.Init must run before it, and the main, secret-area and
 * demon-battlefield managers after it, since they look stages up here.
 */
using System.Collections.Generic;
using MyUtils;

namespace Common
{
    /// <summary>
    /// 通用的关卡信息
    /// </summary>
    public class StageInfo
    {
        public int Id;
        public StageType Type;
        public string Icon;
        public int PreStage;
        public int GameId;
        public float Level;
        public int Repeat;
        public StageResetType Reset;
        public List<GameMonsterInfo> Monsters;

        // 首次开始
        public bool FirstUserStart;
        public Dictionary<int, int> FirstCost;
        public List<int> FirstAwards;
        public bool FirstCanFastforward;

        // 重复开始
        public bool RepeatUserStart;
        public Dictionary<int, int> RepeatCost;
        public List<int> RepeatAwards;
        public bool RepeatMopUp;
        public bool RepeatCanFastforward;

        public StagePartInfo PartInfo;//关卡其他信息
        public Dictionary<int, int> FaildReward;
        public List<FactionInfo> FactionInfoList;

        /// <summary>
        /// Uses as, so asking for the wrong subclass, or a stage no per-kind manager filled, yields
        /// null instead of throwing.
        /// </summary>
        public T GetPartInfo<T>() where T : StagePartInfo
        {
            return PartInfo as T;
        }
    }

    /// <summary>
    /// 关卡精细信息
    /// </summary>
    public class StagePartInfo
    {
        public int Id;//关卡的Id
        public StageInfo Info;
    }
    /// <summary>
    /// 关卡通用属性的所有入口
    /// </summary>
    public class StageEntryInfo
    {
        public int StageId;
        public int Faction;
        public int PosX;
        public int PosY;
        public Direction Rot;
    }

    public class StageManager
    {
        public static StageManager Instance = new StageManager();

        const string CsvFile = "Config/stage.csv";
        const string EntryCsvFile = "Config/stage_entry.csv";

        Dictionary<int, StageInfo> InfoDict = new Dictionary<int, StageInfo>();

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<StageInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                // A stage with no monster rows gets null, not an empty list, since
                // StageMonsterManager.GetInfo returns null on a miss.
                info.Monsters = StageMonsterManager.Instance.GetInfo(info.Id);
                InfoDict.Add(info.Id, info);
            }

            //初始化默认出生点
            foreach (var entryInfo in CsvUtils.Dict2ObjList<StageEntryInfo>(CsvUtils.OpenCSVList(EntryCsvFile)))
            {
                var stageInfo = GetInfo(entryInfo.StageId);
                // Entries naming an unknown stage are dropped without error.
                if (null != stageInfo)
                {
                    if (null == stageInfo.FactionInfoList)
                    {
                        stageInfo.FactionInfoList = new List<FactionInfo>();
                    }
                    // Entries for the same faction merge into one FactionInfo, and each adds one
                    // position and one direction, so the i-th position pairs with the i-th
                    // direction.
                    var factionInfo = FindFactionInfo(stageInfo.FactionInfoList, entryInfo.Faction);
                    if (null == factionInfo)
                    {
                        factionInfo = new FactionInfo();
                        factionInfo.Faction = entryInfo.Faction;
                        stageInfo.FactionInfoList.Add(factionInfo);
                    }
                    factionInfo.EntryPosList.Add(new Pos2d(entryInfo.PosX, entryInfo.PosY));
                    factionInfo.EntryDirList.Add(entryInfo.Rot);
                }
            }
        }

        /// <summary>
        /// Returns the first FactionInfo with the given faction, or null; Init only adds a faction
        /// when this finds none, so there is at most one per faction.
        /// </summary>
        FactionInfo FindFactionInfo(List<FactionInfo> list, int faction)
        {
            foreach (var item in list)
            {
                if (item.Faction == faction)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取关卡信息
        /// </summary>
        /// <param name="stageId"></param>
        /// <returns></returns>
        public StageInfo GetInfo(int stageId)
        {
            StageInfo info = null;
            InfoDict.TryGetValue(stageId, out info);
            return info;
        }

        public Dictionary<int, StageInfo> GetAllInfo()
        {
            // Returns the live index, not a copy.
            return InfoDict;
        }
    }
}
