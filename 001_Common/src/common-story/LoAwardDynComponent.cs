/*
 * A level-object component whose config names an award item id and a count that defaults to 1; it
 * has no serialized state.
 */
using System;
using UnityEngine;
using MessagePack;
using GFrameCore;

namespace Common
{
    [Serializable]
    public class LoAwardDynComponentInfo : EcComponentInfo
    {
        public int ItemId;
        public int ItemCount = 1;
    }

    [MessagePackObject(false)]
    public class LoAwardDynComponent : LoBaseComponent<LoAwardDynComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoAwardDynComponent;
        }
    }
}
