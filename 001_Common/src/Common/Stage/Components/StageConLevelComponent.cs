/*
 * Level condition for a stage: the config holds one StageLevelInfo per condition index, and Check
 * passes when the character's level reaches the level required at that index.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageConLevelComponentInfo : EcComponentInfo
    {
        public List<StageLevelInfo> LeveInfoList = new List<StageLevelInfo>();
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageConLevelComponent : StageConditionComponent<StageConLevelComponentInfo>
    {
        public new const ushort OpCode = 276;


        public override bool Check(EcEntity character, int index)
        {
            if (index < 0 || index >= Info.LeveInfoList.Count)
            {
                LogUtils.Error($"PlayResult index error, index:{index} rewardIdCount:{Info.LeveInfoList.Count} classId:{Entity.ClassId}");
                return false;
            }

            LevelComponent level = character.GetComponent<LevelComponent>();
            if (level == null)
            {
                return false;
            }

            // The requirement is resolved against this component's own entity, not the character.
            // A relative entry with Level 3 on a stage entity at level 4 requires the character to
            // be at least 7.
            return level.Level >= Info.LeveInfoList[index].GetLevel(Entity);
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
