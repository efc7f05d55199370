/*
 * Status that adds props to the affected entity while it is active. Start computes them from the
 * config, the source's skill level and the rank, then registers them with the target's
 * PropComponent under this entity's id. End removes them by that same id.
 */
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class StatusPropComponentInfo : EcComponentInfo
    {
        public SkillPropCfg PropCfg = new SkillPropCfg();
    }

    [ExplicitOpcode((ushort)Opcode.StatusPropComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusPropComponent : StatusBaseComponent<StatusPropComponentInfo>
    {
        [IgnoreMember, JsonIgnore]
        public Dictionary<PropType, int> Props;

        private PropComponent PropComp;

        public override void Start()
        {
            if (Status.ApplyEntity == null)
            {
                return;
            }

            UpdateProps();

            PropComp = Status.ApplyEntity.GetComponent<PropComponent>();

            // PropComp stays null when the component is missing, which also makes End do nothing.
            if (PropComp == null)
            {
                return;
            }

            PropComp.AddStatusProps(Entity.Id, Props);
        }

        public override void End(MySerializable userData)
        {
            if (PropComp == null)
            {
                return;
            }

            PropComp.RemoveStatusProps(Entity.Id);
        }

        private void UpdateProps()
        {
            // The skill level comes from SourceInfo.GetSkillLevel, so a positive ParamSkill.Level
            // overrides the caster's level.
            Props = BattleFormula.CalcSkillProps(Info.PropCfg, Status.SourceInfo.GetSkillLevel(), Status.SourceInfo.ParamSkill.Rank);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusPropComponent;
        }
    }
}
