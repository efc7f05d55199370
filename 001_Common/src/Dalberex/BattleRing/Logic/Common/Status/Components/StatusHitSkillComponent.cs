/*
 * Configuration for a status that may trigger a skill on hit: a rate, the skill id, a status for
 * the target, block and crit filters, and a source refresh flag. Unlike the counting status, that
 * flag defaults to true here. The component only provides typed Info.
 */
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class StatusHitSkillComponentInfo : EcComponentInfo
    {
        [UnityEngine.Tooltip("触发概率")]
        public float Rate;
        [UnityEngine.Tooltip("触发的技能id")]
        public int SkillId;
        [UnityEngine.Tooltip("在目标身上触发的状态id")]
        public int TargetStatusId;
        [UnityEngine.Tooltip("是否限定档格时才起效")]
        public bool Block;
        [UnityEngine.Tooltip("是否限定暴击时才起效")]
        public bool Crit;
        [UnityEngine.Tooltip("是否在每次触发技能时更新sourceInfo（即时体现施法者的数值变更）")]
        public bool UpdateSourceInfo = true;
    }

    [MessagePackObject]
    public class StatusHitSkillComponent : StatusBaseComponent<StatusHitSkillComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusHitSkillComponent;
        }
    }
}
