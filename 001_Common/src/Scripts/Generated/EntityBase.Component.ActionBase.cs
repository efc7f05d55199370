/*
 * Gives action components lazy, cached access to the ActionComponent on the same entity and, in
 * the generic form, to their info cast to a concrete type. The IPosAction and IRotAction
 * interfaces let a component supply a position and a rotation, as ActionPathMoveComponent does.
 */
using System;
using GFrameCore;
using Newtonsoft.Json;
using MessagePack;
using PBLib;
using UnityEngine;
namespace Common
{
    public interface IPosAction
    {
        Vector3 CalcPos();
    }
    public interface IRotAction
    {
        Quaternion CalcRot();
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionBaseComponent)]
    public class ActionBaseComponent : EcComponent
    {
        /// <summary>
        /// Filled on first access by GetComponent and kept; a null result is looked up again on the
        /// next access.
        /// </summary>
        private ActionComponent _Action;

        [IgnoreMember]
        [JsonIgnore]
        public ActionComponent Action
        {
            get
            {
                if (_Action == null)
                {
                    _Action = GetComponent<ActionComponent>();
                }
                return _Action;
            }
        }

        #region 快捷访问属性

        [IgnoreMember, JsonIgnore]
        public EcEntity ApplyEntity => Action.ApplyEntity;

        [IgnoreMember, JsonIgnore]
        public ActionType ActionType => Action.ActionType;

        [IgnoreMember, JsonIgnore]
        public ActionAgentComponent ActionAgent => Action.ActionAgent;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.ActionBaseComponent;
        }
        #endregion
    }
    [Serializable]
    [MessagePackObject]
    public class ActionBaseComponent<T> : ActionBaseComponent where T : EcComponentInfo
    {
        private T _TypedInfo;

        [IgnoreMember]
        [JsonIgnore]
        public new T Info
        {
            get
            {
                // Cast with as, so an _Info of another type gives null and the cast is tried again
                // on each access.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
