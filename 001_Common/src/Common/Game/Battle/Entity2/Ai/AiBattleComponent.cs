/*
 * A server-only component that flags an entity for battle AI and requires a RoundComponent; its
 * configuration chooses whether to keep a safe distance from the map and enemies. Its opcode 214
 * matches the explicit opcode attribute.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class AiBattleComponentInfo : EcComponentInfo
    {
        [Tooltip("是否保持地图和敌人保持安全距离")]
        public bool KeepDistance = true;
    }

    [ServerOnly]
    [Require(typeof(RoundComponent))]
    [MessagePack.MessagePackObject]
    [ExplicitOpcode(214)]
    public class AiBattleComponent : EcComponent<AiBattleComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return 214;
        }
    }

}
