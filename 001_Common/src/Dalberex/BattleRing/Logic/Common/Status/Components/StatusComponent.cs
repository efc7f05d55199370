/*
 * Core status component. It records who applied the status and its parent id, and finds the
 * affected entity through its ActionComponent's ApplyId. Run fires a status-start event on the
 * affected entity's BattleComponent and an invoke event on the source's. When the config's
 * DurationRound is not negative, it also stores the affected entity's current round.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class StatusComponentInfo : EcComponentInfo
    {
        public int DurationRound;
    }

    [ExplicitOpcode((ushort)Opcode.StatusComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusComponent : EcComponent<StatusComponentInfo>
    {
        [Key(0)]
        public SourceInfo SourceInfo;
        [Key(1)]
        public int ParentId;

        /// <summary>
        /// Round at which Run started the status; it stays unset when DurationRound is negative.
        /// </summary>
        private int StartRound;

        private RoundComponent _RoundComp;
        [IgnoreMember, JsonIgnore]
        public RoundComponent RoundComp
        {
            get
            {
                if (_RoundComp == null)
                {
                    // Read from the affected entity, not this one, so rounds count on the target's
                    // RoundComponent.
                    _RoundComp = ApplyEntity.GetComponent<RoundComponent>();
                }
                return _RoundComp;
            }
        }

        private ActionComponent _ActionComp;
        [IgnoreMember, JsonIgnore]
        public ActionComponent ActionComp
        {
            get
            {
                if (_ActionComp == null)
                {
                    _ActionComp = this.GetComponent<ActionComponent>();
                }
                return _ActionComp;
            }
        }

        private EcEntity _ApplyEntity;
        [IgnoreMember, JsonIgnore]
        public EcEntity ApplyEntity
        {
            get
            {
                // Depends on ActionComp, so the status entity must carry an ActionComponent before
                // this is read.
                if (_ApplyEntity == null)
                {
                    _ApplyEntity = Container.GetEntity(ActionComp.ApplyId);
                }
                return _ApplyEntity;
            }
        }

        public override void Run()
        {
            ApplyEntity.GetComponent<BattleComponent>().FireStatusStart(Entity.Id, SourceInfo.Id, ActionComp.ActionType);

            var model = Container.GetEntity(SourceInfo.Id);

            // The source may have been removed; the start event on the affected entity has already
            // fired either way.
            if (model != null)
            {
                model.GetComponent<BattleComponent>().FireInvokeStatus(Entity.Id, ActionComp.ApplyId, ActionComp.ActionType);
            }

            if (Info.DurationRound < 0)
            {
                return;
            }

            StartRound = RoundComp.Round;
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusComponent;
        }
    }
}
