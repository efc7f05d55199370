/*
 * Only ties the MonsterType configuration in the info to an opcode. The component has no
 * serialized fields of its own.
 */
using System;
using GFrameCore;
using MessagePack;
using Random = UnityEngine.Random;

namespace Common
{
    [Serializable]
    public class MonsterComponentInfo : EcComponentInfo
    {
        public MonsterType MonsterType;
    }
    
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.MonsterComponent)]
    public class MonsterComponent : EcComponent<MonsterComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) OpCode.MonsterComponent;
        }
    }
}
