/*
 * A level-object component whose config pairs an area number with a state value; the component
 * adds no serialized fields.
 */
using System;
using UnityEngine;
using MessagePack;
using GFrameCore;


namespace Common
{
    [Serializable]
    public class LoWorldStageComponentInfo : EcComponentInfo
    {
        public int Area;
        public int State;
    }

    [ExplicitOpcode((ushort) Opcode.LoWorldStageComponent)]
    [MessagePackObject(false)]
    public class LoWorldStageComponent : LoBaseComponent<LoWorldStageComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoWorldStageComponent;
        }
    }
}
