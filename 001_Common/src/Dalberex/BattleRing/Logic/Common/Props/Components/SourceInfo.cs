/*
 * Snapshot of the acting entity used by damage and status code: entity and class ids, final props,
 * faction, skill parameters and a level, all MessagePack-serialized.
 */
using MessagePack;
using System.Collections.Generic;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.SourceInfo)]
    [MessagePackObject]
    public class SourceInfo : MySerializable
    {
        public SourceInfo() { }

        public SourceInfo(BattleComponent battleComp, ItemParamSkill paramSkill)
        {
            Id = battleComp.Entity.Id;
            ClassId = battleComp.Entity.ClassId;
            ParamSkill = paramSkill;
            Faction = battleComp.Faction;
            Props = battleComp.PropComponent.FinalProps;

            var comp = battleComp.GetComponent<LevelComponent>();
            // Entities without a LevelComponent count as level 1.
            Level = comp != null ? comp.Level : 1;
        }

        [Key(0)]
        public int Id;
        [Key(1)]
        public int ClassId;
        [Key(2)]
        public Dictionary<PropType, int> Props;
        [Key(3)]
        public int Faction;
        [Key(4)]
        public ItemParamSkill ParamSkill;
        [Key(5)]
        public float Level;

        /// <summary>
        /// Prefers the skill parameter's own level when it is positive. For example,
        /// ParamSkill.Level 0 with Level 5 returns 5, while ParamSkill.Level 3 returns 3.
        /// </summary>
        public float GetSkillLevel()
        {
            if (ParamSkill.Level > 0)
            {
                return ParamSkill.Level;
            }
            return Level;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.SourceInfo;
        }
    }
}
