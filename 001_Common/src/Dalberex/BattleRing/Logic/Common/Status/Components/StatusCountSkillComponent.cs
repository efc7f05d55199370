/*
 * Configuration for a status that triggers a skill after stacking: the stack count, the skill id,
 * and whether the source snapshot is refreshed on each trigger, which defaults to false here; the
 * component only exposes it as typed Info.
 */
using MessagePack;
using System;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class StatusCountSkillComponentInfo : EcComponentInfo
    {
        [UnityEngine.Tooltip("累计几层状态后触发")]
        public int Count;
        [UnityEngine.Tooltip("触发的技能id")]
        public int SkillId;
        [UnityEngine.Tooltip("是否在每次触发技能时更新sourceInfo（即时体现施法者的数值变更）")]
        public bool UpdateSourceInfo;
    }

    [MessagePackObject]
    public class StatusCountSkillComponent : StatusBaseComponent<StatusCountSkillComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusCountSkillComponent;
        }
    }
}
