/*
 * A level-object component whose config holds a level and an Absolute flag; it adds no serialized
 * state beyond its base.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 关卡界面等级
    /// </summary>
    [Serializable]
    public class LoLevelComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// A plain bool, false by default.
        /// </summary>
        [Tooltip("界面优先级是否绝对值")] public bool Absolute;
        
        public int Level;
    }

    [ExplicitOpcode((ushort) Opcode.LoLevelComponent)]
    [MessagePackObject(false)]
    public class LoLevelComponent : LoBaseComponent<LoLevelComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoLevelComponent;
        }
    }
}
