/*
 * Records which entity an action applies to and which ActionType it is, with setters that mark the
 * component dirty and getters that resolve and cache the target entity and its
 * ActionAgentComponent. The type falls back to the configured info when none was set.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using PBLib;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionComponent)]
    public class ActionComponent : EcComponent<ActionComponentInfo>
    {
        private int _ApplyId;
        [Key(0)]
        public int ApplyId
        {
            get => _ApplyId;
            set
            {
                _ApplyId = value;
                Dirty();
            }
        }
        [Key(1)]
        public ActionType _ActionType;
        [IgnoreMember]
        [JsonIgnore]
        public ActionType ActionType
        {
            // A set value wins; with _ActionType None and Info set to type T, the result is T, and
            // with no Info it stays None.
            get => _ActionType == ActionType.None && Info != null ? Info.ActionType : _ActionType;
            set
            {
                _ActionType = value;
                Dirty();
            }
        }
        private EcEntity _ApplyEntity;
        [IgnoreMember]
        [JsonIgnore]
        public EcEntity ApplyEntity
        {
            get
            {
                // Cached once found, so a later change to ApplyId does not replace an entity
                // already cached.
                if (_ApplyEntity == null)
                {
                    _ApplyEntity = Container.GetEntity(ApplyId);
                }
                return _ApplyEntity;
            }
        }
        private ActionAgentComponent _ActionAgent;
        [IgnoreMember]
        [JsonIgnore]
        public ActionAgentComponent ActionAgent
        {
            get
            {
                if (_ActionAgent == null)
                {
                    // Looked up on the applied entity, not on this action's own entity.
                    _ActionAgent = ApplyEntity.GetComponent<ActionAgentComponent>();
                }
                return _ActionAgent;
            }
        }
        public void Init(ActionType actionType = ActionType.None)
        {
            // None leaves the field untouched, which keeps the fallback to Info.ActionType.
            if (actionType != ActionType.None)
            {
                ActionType = actionType;
            }
        }
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.ActionComponent;
        }
    }
    [Serializable]
    public class ActionComponentInfo : EcComponentInfo
    {
        public ActionType ActionType;
    }
}
