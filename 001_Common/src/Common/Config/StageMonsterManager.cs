/*
 * Reads stage_monster.csv rows and regroups them by StageId into lists of GameMonsterInfo, turning
 * each row's PosX and PosY into a Pos2d. StageManager.Init pulls these lists when it builds
 * stages, so this Init must run first.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    public class StagerMonsterInfo
    {
        public int StageId;
        public int MonsterId;
        public int PosX;
        public int PosY;
        public Direction Rot;
        public float LevelAdd;
        public int Faction;
    }

    public class StageMonsterManager
    {
        public static StageMonsterManager Instance = new StageMonsterManager();

        const string CsvFile = "Config/stage_monster.csv";

        Dictionary<int, List<GameMonsterInfo>> InfoDict 
            = new Dictionary<int, List<GameMonsterInfo>>();

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<StagerMonsterInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                // Rows keep file order within a stage's list; a stage with no rows gets no entry
                // at all.
                if (!InfoDict.TryGetValue(info.StageId, out List<GameMonsterInfo> infos))
                {
                    infos = new List<GameMonsterInfo>();
                    InfoDict.Add(info.StageId, infos);
                }
                infos.Add(new GameMonsterInfo()
                {
                    Id = info.MonsterId,
                    Pos = new Pos2d(){X = info.PosX, Y = info.PosY},
                    Rot = info.Rot,
                    LevelAdd = info.LevelAdd,
                    Faction = info.Faction,
                });
            }
        }

        public List<GameMonsterInfo> GetInfo(int stageId)
        {
            // Returns the stored list itself, or null for a stage with no monsters.
            List<GameMonsterInfo> list = null;
            InfoDict.TryGetValue(stageId, out list);
            return list;
        }

    }
}
