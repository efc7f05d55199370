/*
 * Action component that, on Start, moves the acting entity to a furniture entity's operating spot.
 * Init stores the furniture entity id, a furniture action id and a character end action id, and
 * each setter calls Dirty(). Start looks the furniture up in the container and reads the offset
 * and angle from its HomeActionFurnitureComponent config. The ActionUseFurnitureComponentInfo
 * config adds a view id and an end action id.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class ActionUseFurnitureComponentInfo : EcComponentInfo
    {
        public int ViewId;
        public int EndActionId;
    }

    public class ActionUseFurnitureComponent : ActionBaseComponent<ActionUseFurnitureComponentInfo>
    {
        private int _FurnitureId;
        [Key(0)]
        public int FurnitureId
        {
            get { return _FurnitureId; }
            set
            {
                _FurnitureId = value;
                Dirty();
            }
        }

        private int _FurnitureActionId;
        [Key(1)]
        public int FurnitureActionId
        {
            get { return _FurnitureActionId; }
            set
            {
                _FurnitureActionId = value;
                Dirty();
            }
        }

        private int _CharacterEndActionId;
        [Key(2)]
        public int CharacterEndActionId
        {
            get { return _CharacterEndActionId; }
            set
            {
                _CharacterEndActionId = value;
                Dirty();
            }
        }

        public void Init(int furnitureId, int actionId, int characterEndActionId)
        {
            FurnitureId = furnitureId;
            FurnitureActionId = actionId;
            CharacterEndActionId = characterEndActionId;
        }

        /// <summary>
        /// If the furniture entity is gone, returns without moving anything. Otherwise, furniture
        /// at (2,0,3) with OperateOffset (0,0,1) puts the entity at (2,0,4). OperateAngle is in
        /// degrees around world up and replaces the entity's rotation outright; the furniture's own
        /// rotation is not added.
        /// </summary>
        public override void Start()
        {
            var furnitureEnt = Container.GetEntity(FurnitureId);
            if (furnitureEnt == null)
            {
                return;
            }
            var comp = furnitureEnt.GetComponent<HomeActionFurnitureComponent>();
            Action.ApplyEntity.Transform.Position = comp.Transform.Position + comp.Info.OperateOffset;
            Action.ApplyEntity.Transform.Rotation = Quaternion.AngleAxis(comp.Info.OperateAngle, Vector3.up);
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ActionUseFurnitureComponent;
        }
    }
}
