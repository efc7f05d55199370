/*
 * A behavior component whose config names the level-object id to act on; the component holds no
 * state besides its opcode.
 */
using System;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 关卡对象销毁行为
    /// </summary>
    [Serializable]
    public class LoBehaviourDestroyComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Defaults to zero when the config leaves it unset.
        /// </summary>
        public int LoEntityId;
    }

    [ExplicitOpcode((ushort) Opcode.LoBehaviourDestroyComponent)]
    [MessagePackObject(false)]
    public class LoBehaviourDestroyComponent : LoBehaviourComponent<LoBehaviourDestroyComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoBehaviourDestroyComponent;
        }
    }
}
