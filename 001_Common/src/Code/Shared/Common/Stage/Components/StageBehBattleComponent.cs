/*
 * Configuration for a battle stage behaviour. StageBehBattleComponentInfo holds a list of
 * StageBattleInfo entries, each with monsters, awards and a StageLevelInfo. That StageLevelInfo
 * resolves a level either as a fixed value or as an offset from an entity's LevelComponent. The
 * component keeps no runtime state and only reports its opcode.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class StageLevelInfo
    {
        public bool LevelAbsolute;
        public int Level;


        /// <summary>
        /// With LevelAbsolute set, Level is returned as is. Otherwise Level is added to the
        /// entity's level, so level 5 with Level 2 gives 7, and an entity without a LevelComponent
        /// yields Level alone.
        /// </summary>
        public int GetLevel(EcEntity entity)
        {
            if (LevelAbsolute)
            {
                return Level;
            }

            LevelComponent level = entity.GetComponent<LevelComponent>();
            if (level == null)
            {
                return Level;
            }

            return (int)level.Level + Level;
        }
    }


    [Serializable]
    public class StageBattleInfo
    {
        public int SuggestAbility;
        public int GameClassId;

        public StageLevelInfo Level;
        public List<GameMonsterInfo> MonsterInfos;

        /// <summary>
        /// Item id list.
        /// </summary>
        public List<int> Awards;


        public Dictionary<int, int> FaildReward;
    }


    [Serializable]
    public class StageBehBattleComponentInfo : EcComponentInfo
    {
        public List<StageBattleInfo> BattleInfoList;
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageBehBattleComponent : EcComponent<StageBehBattleComponentInfo>
    {
        public new const ushort OpCode = 255;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
