/*
 * A behavior config listing which level objects to spawn and how many of each; the component
 * itself holds no state besides its opcode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using GFrameCore;
using MessagePack;
using Common;

namespace Common
{
    [Serializable]
    public class LoSpawnCfg
    {
        public int LoEntityId;
        /// <summary>
        /// Defaults to 1, so an entry that sets only LoEntityId has a count of 1.
        /// </summary>
        public int Count = 1;
    }

    /// <summary>
    /// 关卡对象激活行为
    /// </summary>
    [Serializable]
    public class LoBehaviourSpawnComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Starts as an empty list rather than null, so an unconfigured behavior has zero entries.
        /// </summary>
        public List<LoSpawnCfg> SpawnCfgs = new List<LoSpawnCfg>();
    }

    [ExplicitOpcode((ushort) Opcode.LoBehaviourSpawnComponent)]
    [MessagePackObject(false)]
    public class LoBehaviourSpawnComponent : LoBehaviourComponent<LoBehaviourSpawnComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoBehaviourSpawnComponent;
        }
    }
}
