/*
 * World component. Its config holds land and fly heights plus a fly offset, and it serializes the
 * owning player's id. It also gives cached access to the entity's AreaAgentComponent.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class WorldComponentInfo : EcComponentInfo
    {
        public float LandHeight;
        public float FlyHeight;

        public Vector3 FlyOffset;
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class WorldComponent : EcComponent<WorldComponentInfo>
    {
        public new const ushort OpCode = 259;


        long _OwnerPlayerId;
        [Key(0)]
        public long OwnerPlayerId { get { return _OwnerPlayerId; } set { _OwnerPlayerId = value; Dirty(); } }


        AreaAgentComponent _AreaAgent;
        [IgnoreMember, JsonIgnore]
        public AreaAgentComponent AreaAgent
        {
            get
            {
                // The lookup result is cached once found. While the entity has no
                // AreaAgentComponent the field stays null, so the lookup repeats on each read.
                if (_AreaAgent == null)
                {
                    _AreaAgent = GetComponent<AreaAgentComponent>();
                }

                return _AreaAgent;
            }
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
