/*
 * A ground component for a home, with a nav mesh id and mask in its config and a separately
 * serialized NavMask at key 0.
 */
using System;
using MessagePack;
using GFrameCore;

namespace Common
{
    [Serializable]
    public class HomeGroundComponentInfo : EcComponentInfo
    {
        public int NavMeshId;
        public uint NavMask;
    }
    
    [ExplicitOpcode((ushort) Opcode.HomeGroundComponent)]
    [MessagePackObject(false)]
    public class HomeGroundComponent : EcComponent<HomeGroundComponentInfo>
    {
        /// <summary>
        /// Independent of the config's NavMask; nothing here copies one into the other.
        /// </summary>
        [Key(0)]
        public uint NavMask;
        
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.HomeGroundComponent;
        }
    }
}
