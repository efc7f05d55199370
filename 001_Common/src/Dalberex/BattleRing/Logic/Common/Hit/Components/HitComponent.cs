/*
 * Hit configuration and the hit component. HitComponentInfo lists damage scopes, each with a grid
 * position, a delay, and a damage offset and rotation, and Init sorts that list. HitComponent
 * holds the skill id and hit index and resolves its SkillComponent lazily from the container.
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
    public class HitScopCfg
    {
        public Pos2d Pos;
        public float Delay;
        public Vector3 DamageOffset = new Vector3(0f, 1f, 0f);
        public Quaternion DamageRotation = Quaternion.identity;
    }

    [System.Serializable]
    public class HitComponentInfo : EcComponentInfo
    {
        [Tooltip("伤害范围")]
        public List<HitScopCfg> Scope;
        [Tooltip("伤害id")]
        public int DamageId;
        [Tooltip("百分比伤害计算属性")]
        public PropType DamageProp;
        [Tooltip("所有damage都触发之后多久销毁自身")]
        public float DestroyDelay;
        [Tooltip("伤害互斥类型")]
        public ActionType DamageActionType = ActionType.Damage;
        [Tooltip("召回角色id")]
        public int SummonId;
        [Tooltip("召回角色状态")]
        public List<int> SummonStatus;

        /// <summary>
        /// Orders scopes by delay first, then by position magnitude. The delay difference is scaled
        /// by 100000 and truncated, so 0.1 against 0.3 gives about -20000 and outweighs small
        /// magnitude gaps. Equal delays fall back to magnitude, nearer first.
        /// </summary>
        public override void Init()
        {
            Scope.Sort((HitScopCfg l, HitScopCfg r) =>
            {
                return (int)(100000 * (l.Delay - r.Delay)) + (l.Pos.Magnitude() - r.Pos.Magnitude());
            });
        }
    }

    [ExplicitOpcode((ushort)Opcode.HitComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class HitComponent : EcComponent<HitComponentInfo>
    {
        [Key(0)]
        public int SkillId;
        [Key(1)]
        public int HitIndex;

        private SkillComponent _Skill;
        [IgnoreMember, JsonIgnore]
        public SkillComponent Skill
        {
            get
            {
                if (_Skill == null)
                {
                    _Skill = Container.GetEntity(SkillId)?.GetComponent<SkillComponent>();
                }
                return _Skill;
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.HitComponent;
        }
    }
}
