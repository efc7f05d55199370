/*
 * A configuration-only component for a furniture exit, holding the map types it applies to, an
 * operate offset, radius and angle, and an action id for the character and one for the furniture.
 * It carries no serialized state of its own and only reports its opcode.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class HomeFurnitureExitComponentInfo : EcComponentInfo
    {
        public List<MapType> MapTypes;
        public Vector3 OperateOffset;
        public float OperateRadius;
        public float OperateAngle;
        public int CharacterActionId;
        public int FurnitureActionId;
    }

    [ExplicitOpcode((ushort) Opcode.HomeFurnitureExitComponent)]
    [MessagePackObject(false)]
    public class HomeFurnitureExitComponent : EcComponent<HomeFurnitureExitComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.HomeFurnitureExitComponent;
        }
    }
}
