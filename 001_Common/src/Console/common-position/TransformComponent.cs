/*
 * Holds an entity's position, rotation and scale, serialized at keys 0 to 2. While an action
 * supplies a position or rotation, the getters return the action's computed value instead of the
 * stored one. Start subscribes to the ActionAgentComponent's OnActionStart, which picks up
 * IPosAction and IRotAction components from each started action and clears them when that action's
 * entity ends; End removes the subscription.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.TransformComponent)]
    [MessagePackObject(false)]
    public class TransformComponent : EcComponent<GridTransformComponentInfo>
    {
        public delegate void PosUpdatedDel(TransformComponent transform, Vector3 prePos);
        public event PosUpdatedDel OnPosUpdated;
        public delegate void RotUpdatedDel(TransformComponent transform, Quaternion preRot);
        public event RotUpdatedDel OnRotUpdated;

        ActionAgentComponent ActionAgent;
        IPosAction PosAction;
        IRotAction RotAction;

        Vector3 _Position;
        [Key(0)]
        public Vector3 Position
        {
            get
            {
                // The stored _Position is ignored while PosAction is set, and the setter still
                // writes to _Position, not to the action.
                if (PosAction != null)
                {
                    return PosAction.CalcPos();
                }
                return _Position;
            }
            set
            {
                // Compared with the stored value. Unity's Vector3 equality is approximate, so
                // changes smaller than about 1e-5 are dropped with no Dirty and no event.
                if (_Position == value) return;
                // Values rejected by MathUtils.IsValid are logged and discarded, and the old
                // position is kept.
                if (!MathUtils.IsValid(value))
                {
                    LogUtils.Error($"Set Position not valid, value:{value}");
                    return;
                }
                var prePos = _Position;
                _Position = value;
                Dirty();
                if (OnPosUpdated != null)
                {
                    // Handlers receive the previous stored position, read before the assignment.
                    OnPosUpdated(this, prePos);
                }
            }
        }
        
        Quaternion _Rotation;
        [Key(1)]
        public Quaternion Rotation
        {
            get
            {
                if (RotAction != null)
                {
                    return RotAction.CalcRot();
                }
                return _Rotation;
            }
            set
            {
                // Follows the same rules as Position: approximate equality skips the write,
                // invalid values are logged and rejected, and OnRotUpdated gets the previous
                // stored rotation.
                if (_Rotation == value) return;
                if (!MathUtils.IsValid(value))
                {
                    LogUtils.Error($"Set Rotation not valid, value:{value}");
                    return;
                }
                var preRot = _Rotation;
                _Rotation = value;
                Dirty();
                if (OnRotUpdated != null)
                {
                    OnRotUpdated(this, preRot);
                }
            }
        }
        
        Vector3 _Scale = Vector3.one;
        [Key(2)]
        public Vector3 Scale
        {
            // Unlike position and rotation, there is no equality or validity check and no event;
            // every set calls Dirty.
            get { return _Scale; }
            set { _Scale = value; Dirty(); }
        }

        public override void Start()
        {
            // Without an ActionAgentComponent nothing subscribes, and both action fields stay
            // null.
            ActionAgent = GetComponent<ActionAgentComponent>();
            if (ActionAgent != null)
            {
                ActionAgent.OnActionStart += ActionAgent_OnActionStart;
            }
        }

        public override void End(MySerializable userData)
        {
            if (ActionAgent != null)
            {
                ActionAgent.OnActionStart -= ActionAgent_OnActionStart;
            }
        }

        void ActionAgent_OnActionStart(ActionAgentComponent actionAgent, ActionComponent action)
        {
            // Components are scanned in list order, and the first IPosAction ends the scan. An
            // IRotAction listed after it on the same entity is therefore not picked up, while one
            // listed before it is. A component that implements both interfaces counts only as a
            // position action.
            foreach (var aComponent in action.Entity.ComponentList)
            {
                if (aComponent is IPosAction)
                {
                    if (PosAction != null)
                    {
                        // The new position action still replaces the current one; the error is
                        // only logged.
                        LogUtils.Error($"duplicate posAction, preAction:{PosAction.GetType()} action:{aComponent.GetType()}");
                    }
                    PosAction = aComponent as IPosAction;
                    action.Entity.OnEntityEnd += Entity_OnEntityEnd_Pos;
                    return;
                }
                else if (aComponent is IRotAction)
                {
                    if (RotAction != null)
                    {
                        LogUtils.Error($"duplicate rotAction, preAction:{RotAction.GetType()} action:{aComponent.GetType()}");
                    }
                    RotAction = aComponent as IRotAction;
                    action.Entity.OnEntityEnd += Entity_OnEntityEnd_Rot;
                }
            }
        }

        void Entity_OnEntityEnd_Pos(EcEntity obj)
        {
            // Setting PosAction to null makes Position fall back to the stored _Position.
            PosAction = null;
        }

        void Entity_OnEntityEnd_Rot(EcEntity obj)
        {
            RotAction = null;
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.TransformComponent;
        }
    }
}
