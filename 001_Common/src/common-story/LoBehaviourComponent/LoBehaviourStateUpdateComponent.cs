/*
 * A behavior config listing level-object ids and the state each should switch to; the component
 * itself only reports its opcode.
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
    public class LoStateUpdateCfg
    {
        public int LoEntityId;
        public int State;
    }

    /// <summary>
    /// 关卡对象状态切换行为
    /// </summary>
    [Serializable]
    public class LoBehaviourStateUpdateComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Has no initializer, so it is null until assigned or deserialized, unlike the spawn list.
        /// </summary>
        public List<LoStateUpdateCfg> CfgList;
    }

    [ExplicitOpcode((ushort) Opcode.LoBehaviourStateUpdateComponent)]
    [MessagePackObject(false)]
    public class LoBehaviourStateUpdateComponent : LoBehaviourComponent<LoBehaviourStateUpdateComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoBehaviourStateUpdateComponent;
        }
    }
}
