/*
 * Defines the map-side payloads: a start message with the map's EcContainer, a create response
 * reporting node, handle and map id, player updates, entity add, remove and modification notices,
 * an explore message with a batch of entities, and a request that ends a game. The entity notices
 * each carry a ContainerId identifying the container they refer to. All use integer MessagePack
 * keys, with GetOpCode returning the matching Opcode.
 */
using System.Collections.Generic;

namespace Common
{
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapStartMsg)]
    public class MapStartMsg : MessageData
    {
        [MessagePack.Key(0)] public EcContainer Map;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapStartMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapCreateResponse)]
    public class MapCreateResponse : ResponseData
    {
        [MessagePack.Key(0)] public int NodeId;

        [MessagePack.Key(1)] public int Handle;

        [MessagePack.Key(2)] public long MapId;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapCreateResponse;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapPlayerUpdateMsg)]
    public class MapPlayerUpdateMsg : MessageData
    {
        [MessagePack.Key(0)] public MapPlayerInfo PlayerInfo;
        
        /// <summary>
        /// DirtyProps is a string set sent with PlayerInfo; it has no initializer and may be null.
        /// </summary>
        [MessagePack.Key(1)] public HashSet<string> DirtyProps;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapPlayerUpdateMsg;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapEntityRemoveMsg)]
    public class MapEntityRemoveMsg : MessageData
    {
        [MessagePack.Key(0)] public long ContainerId;
        
        [MessagePack.Key(1)] public int EntityId;

        [MessagePack.Key(2)] public MySerializable UserData;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapEntityRemoveMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapEntityAddMsg)]
    public class MapEntityAddMsg : MessageData
    {
        [MessagePack.Key(0)] public long ContainerId;

        [MessagePack.Key(1)] public EcEntity Entity;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapEntityAddMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapModifactionMsg)]
    public class MapModifactionMsg : MessageData
    {
        [MessagePack.Key(0)] public long ContainerId;
        /// <summary>
        /// Modifaction pairs with ContainerId at keys 1 and 0.
        /// </summary>
        [MessagePack.Key(1)] public EcModifaction Modifaction;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapModifactionMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.WorldExploreMsg)]
    public class WorldExploreMsg : MessageData
    {
        [MessagePack.Key(0)] public long ContainerId;

        /// <summary>
        /// EntityList has no initializer and may be null.
        /// </summary>
        [MessagePack.Key(1)] public List<EcEntity> EntityList;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.WorldExploreMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MapGameEndRequest)]
    public class MapGameEndRequest : MessageData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public long PlayerId;

        [MessagePack.Key(2)] public bool End; //手动结束

        [MessagePack.Key(3)] public bool Win;
        
        /// <summary>
        /// UserData is base-typed and optional, matching the UserData of PlayerGameEndListenerData.
        /// </summary>
        [MessagePack.Key(4)] public MySerializable UserData;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MapGameEndRequest;
        }
    }
}
