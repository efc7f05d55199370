/*
 * An action component with no state or behavior of its own beyond returning its opcode; everything
 * else comes from ActionBaseComponent.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using Common;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.ActionWorldExploreComponent)]
    [MessagePackObject(false)]
    public class ActionWorldExploreComponent : ActionBaseComponent
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.ActionWorldExploreComponent;
        }
    }
}
