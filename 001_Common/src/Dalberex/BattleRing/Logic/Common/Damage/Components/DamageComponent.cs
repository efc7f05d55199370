/*
 * Damage configuration and its application. DamageComponentInfo holds per-damage settings such as
 * a die status id, a target move, a child skill and a list of status chances. DamageComponent
 * carries one resolved hit: the source snapshot, skill and hit ids, target, amount, crit and block
 * flags, and position. Its Run subtracts the amount from the target's BattleComponent. It then
 * raises hit and damage events on the source, the target and the root GameComponent.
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
    public class DamageComponentInfo : EcComponentInfo
    {
        [Tooltip("死亡状态id")]
        public int DieId;
        [Tooltip("技能导致目标位移配置")]
        public SkillMoveCfg MoveCfg;
        [Tooltip("对受创对象自动触发子技能")]
        public int ChildSkillId;
        [Tooltip("作废")]
        public Dictionary<int, float> StatusDict = new Dictionary<int, float>();
        public List<DamageStatusCfg> StatusList = new List<DamageStatusCfg>();
        public float Duration = 0.5f;
    }

    [System.Serializable]
    public class DamageStatusCfg
    {
        public int StatusId;
        public float BasePercent;
        public bool AffectedByProp = true;
    }

    [ExplicitOpcode((ushort)Opcode.DamageComponent)]
    [MessagePackObject]
    public class DamageComponent : EcComponent<DamageComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;
        [Key(1)]
        public int SkillId;
        [Key(2)]
        public int HitId;
        [Key(4)]
        public int TargetId;
        [Key(5)]
        public int DamageValue;
        [Key(6)]
        public bool Crit;
        [Key(7)]
        public bool Block;
        [Key(8)]
        public Pos2d Pos;
        [Key(9)]
        public Vector3 DamageOffset;
        [Key(10)]
        public Quaternion DamageRot;

        /// <summary>
        /// Resolved from SkillId on first use and cached; a null result is not cached, so the
        /// lookup repeats until the skill entity exists.
        /// </summary>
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

        public override void Run()
        {
            var target = Container.GetEntity(TargetId);
            var targetComp = target.GetComponent<BattleComponent>();

            // Hp is clamped at zero, so 30 Hp taking 50 damage ends at 0, not -20. The new value
            // is set before any event fires, so listeners see it.
            targetComp.Hp = Math.Max(0, targetComp.Hp - DamageValue);

            var srcModel = Container.GetEntity(SourceInfo.Id);

            // The source entity may already be removed; in that case only its hit notification is
            // skipped, and the target and game events still fire.
            if (srcModel != null)
            {
                srcModel.GetComponent<BattleComponent>().FireHit(Entity.Id, TargetId, DamageValue, Block, Crit, Pos);
            }

            targetComp.FireDamage(Entity.Id, SourceInfo.Id, DamageValue, Block, Crit, Pos);
            Container.RootEntity.GetComponent<GameComponent>().FireDamage(SourceInfo.Id, SourceInfo.Faction
                , TargetId, targetComp.Faction, DamageValue, Block, Crit, Pos);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.DamageComponent;
        }
    }
}
