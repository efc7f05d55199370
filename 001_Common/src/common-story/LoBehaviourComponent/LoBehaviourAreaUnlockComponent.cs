/*
 * A level-object behavior whose config holds one area number to unlock; the component itself
 * carries only its opcode.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using GFrameCore;
using MessagePack;
using Common;

namespace Common
{
    /// <summary>
    /// 区域解锁行为
    /// </summary>
    [Serializable]
    public class LoBehaviourAreaUnlockComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// A plain integer; nothing in this code checks it against a defined area.
        /// </summary>
        public int Area;
    }

    [ExplicitOpcode((ushort) Opcode.LoBehaviourAreaUnlockComponent)]
    [MessagePackObject(false)]
    public class LoBehaviourAreaUnlockComponent : LoBehaviourComponent<LoBehaviourAreaUnlockComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoBehaviourAreaUnlockComponent;
        }
    }
}
