/*
 * Skill configuration and the runtime skill component. The config classes set how a skill scales
 * with props, when its hits fire, how it moves caster or target, and an AI hint;
 * SkillComponentInfo combines them with type, target and range settings. SkillComponent carries
 * the serialized cast data: source snapshot, target position and id, skill index and parent id. It
 * resolves the source and target entities lazily through the container. On Run it lines the caster
 * up with the skill's direction and position and, for non-negative indexes, notifies the caster's
 * SkillAgentComponent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class SkillPropCfg
    {
        [Tooltip("主动属性id系数")]
        public int PropId;
        [Tooltip("品质缩放属性id")]
        public int RankScalePropId;
        [Tooltip("品质属性id（加法）")]
        public int RankPropId;
        public Dictionary<PropType, int> PropFactors = new Dictionary<PropType, int>();
    }

    [System.Serializable]
    public class HitCfg
    {
        public int ClassId;
        public float Delay;
        /// <summary>
        /// With Delay 0.2 and DelayDistFactor 0.1, a target 5 away gets 0.2 + 5 * 0.1 = 0.7.
        /// </summary>
        [Tooltip("根据距离计算的延迟：FinalDelay = Delay + dist * DelayDistFactor")]
        public float DelayDistFactor;
    }

    [System.Serializable]
    public class SkillMoveCfg
    {
        public int MoveBehaviourId;
        public float Delay;
        [Tooltip("目标位置是否是相对于技能起点，如果为false则相对于技能目标点")]
        public bool RelativeToSource;
        public Pos2d Offset;
    }

    [System.Serializable]
    public class SkillAiCfg
    {
        [Tooltip("就算本技能是远程技能，也不在最后一次施展时保持距离")]
        public bool DontKeepDistance;
    }

    [System.Serializable]
    public class SkillComponentInfo : EcComponentInfo
    {
        [Tooltip("技能类型（攻击、治疗、buff、debuff）")]
        public SkillType SkillType;
        [Tooltip("技能目标类型，分为对点施展的技能和对物件施展的技能")]
        public SkillTargetType SkillTargetType;
        [Tooltip("起效目标类型")]
        public HitTargetType TargetType;
        [Tooltip("远程/近战")]
        public SkillRangeType RangeType;
        [Tooltip("五行属性")]
        public ElementType ElementType;
        public List<Pos2d> Range;
        public List<HitCfg> HitList;
        [Tooltip("技能导致放技能的玩家自身的位移")]
        public List<SkillMoveCfg> SourceMoveList;
        public SkillAiCfg Ai;

        public SkillPropCfg PropCfg = new SkillPropCfg();
        public float Duration = 1f;
        public ActionType ActionType = ActionType.Skill;
        //技能命中结束的延迟（以技能起点为基准）,-1则以Duration为基准
        public float HitEndDuration = -1;
    }

    [ExplicitOpcode((ushort)Opcode.SkillComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class SkillComponent : EcComponent<SkillComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;
        [Key(1)]
        public Pos2d TargetPos;
        [Key(2)]
        public int TargetId;
        [Key(3)]
        public int SkillIndex;
        [Key(4)]
        public int ParentId;

        /// <summary>
        /// Props and ElementType are excluded from both MessagePack and Json, so they do not
        /// survive serialization.
        /// </summary>
        [IgnoreMember, JsonIgnore]
        public Dictionary<PropType, int> Props;
        [IgnoreMember, JsonIgnore]
        public ElementType ElementType;

        private EcEntity _SourceEnt;
        private EcEntity _TargetEnt;
        [IgnoreMember, JsonIgnore]
        public EcEntity SourceEnt
        {
            get
            {
                if (_SourceEnt == null)
                {
                    _SourceEnt = Container.GetEntity(SourceInfo.Id);
                }
                return _SourceEnt;
            }
        }
        [IgnoreMember, JsonIgnore]
        public EcEntity TargetEnt
        {
            get
            {
                // Only ids above zero are looked up; a TargetId of 0 or less leaves TargetEnt
                // null.
                if (_TargetEnt == null && TargetId > 0)
                {
                    _TargetEnt = Container.GetEntity(TargetId);
                }
                return _TargetEnt;
            }
        }

        public override void Run()
        {
            // The caster turns to this skill's grid direction, then the skill entity moves onto
            // the caster's position, so the skill starts where the caster stands.
            SourceEnt.GridTransform.TurnTo(GridTransform.Direction);
            GridTransform.Pos = SourceEnt.GridTransform.Pos;
            // A negative SkillIndex skips the agent notification, and so does a caster without a
            // SkillAgentComponent.
            if (SkillIndex >= 0)
            {
                var agent = SourceEnt.GetComponent<SkillAgentComponent>();
                if (agent != null)
                {
                    agent.NotifySkillApply(this);
                }
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.SkillComponent;
        }
    }
}
