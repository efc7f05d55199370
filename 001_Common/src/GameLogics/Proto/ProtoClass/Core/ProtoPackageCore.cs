/*
 * Declares the shared message payloads: wrappers around lists, sets and pairs of primitives, the
 * base MessageData, RequestData and ResponseData types, and player request, response and message
 * bodies. All but the three furniture edit info records derive from MySerializable and override
 * GetOpCode to return their own Opcode member, and most also carry that value in an ExplicitOpcode
 * attribute. MessagePackObject(false) makes MessagePack serialize fields under integer keys, so
 * each Key number is the field's position in the serialized array and must match on the sending
 * and receiving sides. The list and set wrappers add implicit conversions, so plain collections
 * can be passed where a wrapper is expected.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 长整型列表
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.LongList)] 
    public class LongList : MySerializable
    {
        /// <summary>
        /// ValArray is the only serialized member, at key 0; it has no initializer, so a LongList
        /// built with new carries null until a list is assigned.
        /// </summary>
        [MessagePack.Key(0)] public List<long> ValArray;
        
        /// <summary>
        /// Returns the same Opcode member that the ExplicitOpcode attribute names, so both ways of
        /// reading the type's code give one number.
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.LongList;
        }

        /// <summary>
        /// Unwrapping returns the wrapper's own list, not a copy, so adding to the result also
        /// changes ValArray; a null wrapper gives null rather than an empty list.
        /// </summary>
        public static implicit operator List<long>(LongList d)
        {
            return d != null ? d.ValArray : null;
        }
        
        /// <summary>
        /// Wrapping copies the source into a new list; for example, wrapping [1, 2] and then adding
        /// 3 to the original leaves ValArray as [1, 2]. A null list gives a null wrapper, not an
        /// empty one.
        /// </summary>
        public static implicit operator LongList(List<long> l)
        {
            return l != null ? new LongList { ValArray = new List<long>(l) } : null;
        }
        
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.IntList)] 
    public class IntList : MySerializable
    {
        /// <summary>
        /// Same shape as LongList, holding ints; ValArray starts null.
        /// </summary>
        [MessagePack.Key(0)] public List<int> ValArray;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.IntList;
        }

        /// <summary>
        /// As with LongList, converting out shares the inner list and converting in copies it, and
        /// null passes through as null in both directions.
        /// </summary>
        public static implicit operator List<int>(IntList d)
        {
            return d != null ? d.ValArray : null;
        }
        
        public static implicit operator IntList(List<int> l)
        {
            return l != null ? new IntList { ValArray = new List<int>(l) } : null;
        }
        
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.Vector3List)] 
    public class Vector3List : MySerializable
    {
        /// <summary>
        /// Holds Unity Vector3 values under key 0; starts null.
        /// </summary>
        [MessagePack.Key(0)] public List<UnityEngine.Vector3> ValArray;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.Vector3List;
        }

        public static implicit operator List<UnityEngine.Vector3>(Vector3List d)
        {
            return d != null ? d.ValArray : null;
        }
        
        /// <summary>
        /// Vector3 is a struct, so copying the list also copies each vector, and the new wrapper
        /// shares nothing with the caller's list.
        /// </summary>
        public static implicit operator Vector3List(List<UnityEngine.Vector3> l)
        {
            return l != null ? new Vector3List { ValArray = new List<UnityEngine.Vector3>(l) } : null;
        }
        
    }
    
    /// <summary>
    /// 整型和布尔数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.IntBoolData)]
    public class IntBoolData : MySerializable
    {
        /// <summary>
        /// Pairs an int at key 0 with a bool at key 1; renumbering either key changes where it sits
        /// in the serialized array.
        /// </summary>
        [MessagePack.Key(0)] public int Val;

        [MessagePack.Key(1)] public bool ValB;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.IntBoolData;
        }
    }
    
    /// <summary>
    /// 消息数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.MessageData)]
    public class MessageData : MySerializable
    {
        /// <summary>
        /// The base Reset does nothing, and none of the message subclasses declared here override
        /// it, so calling Reset on them leaves their fields unchanged.
        /// </summary>
        public virtual void Reset()
        {
            
        }
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.MessageData;
        }
    }
    
    /// <summary>
    /// 对象数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.ObjData)]
    public class ObjData : MySerializable
    {
        /// <summary>
        /// Declared as the MySerializable base type, so any payload class can be assigned here; it
        /// has no initializer and may be null.
        /// </summary>
        [MessagePack.Key(0)] public MySerializable Obj;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ObjData;
        }
    }
    
    
    
    /// <summary>
    /// 对象列表数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.ObjListData)]
    public class ObjListData : MySerializable
    {
        /// <summary>
        /// Entries are typed as the MySerializable base, so one list can mix payload classes; the
        /// list itself starts null.
        /// </summary>
        [MessagePack.Key(0)] public List<MySerializable> ObjList;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ObjListData;
        }
    }
    
    /// <summary>
    /// 字符串整型列表数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.StringIntListData)]
    public class StringIntListData : MySerializable
    {
        /// <summary>
        /// IntList starts as an empty list, so new instances can be appended to without a null
        /// check, while Str starts null.
        /// </summary>
        [MessagePack.Key(0)] public List<int> IntList = new List<int>();

        [MessagePack.Key(1)] public string Str;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StringIntListData;
        }
    }

    /// <summary>
    /// 整型和字符串数据
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.IntStringData)]
    public class IntStringData : MySerializable
    {
        [MessagePack.Key(0)] public int Int;

        [MessagePack.Key(1)] public string Str;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.IntStringData;
        }
    }
    
    /// <summary>
    /// 字符串集合
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.StringSet)]
    public class StringSet : MySerializable
    {
        /// <summary>
        /// Set starts empty; the conversions below follow the list wrappers, with the outward
        /// conversion sharing the set and the inward one copying it.
        /// </summary>
        [MessagePack.Key(0)] public HashSet<string> Set = new HashSet<string>();

        public static implicit operator HashSet<string>(StringSet set)
        {
            return set != null ? set.Set : null;
        }
        
        /// <summary>
        /// The one-argument HashSet constructor uses the default string comparer, so a source set
        /// built with a case-insensitive comparer holding "A" becomes a copy where Contains("a") is
        /// false.
        /// </summary>
        public static implicit operator StringSet(HashSet<string> set)
        {
            return set != null ? new StringSet { Set = new HashSet<string>(set) } : null;
        }
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StringSet;
        }
    }
    
    /// <summary>
    /// 整型集合
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.IntSet)]
    public class IntSet : MySerializable
    {
        /// <summary>
        /// Starts as an empty set; conversions out share the set, conversions in copy it, and null
        /// maps to null.
        /// </summary>
        [MessagePack.Key(0)] public HashSet<int> Set = new HashSet<int>();
        
        public static implicit operator HashSet<int>(IntSet set)
        {
            return set != null ? set.Set : null;
        }
        
        public static implicit operator IntSet(HashSet<int> set)
        {
            return set != null ? new IntSet { Set = new HashSet<int>(set) } : null;
        }
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.IntSet;
        }
    }

    /// <summary>
    /// 请求
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.RequestData)]
    public class RequestData : MySerializable
    {
        /// <summary>
        /// RequestData declares no keyed fields, so each request subclass numbers its own keys from
        /// 0 without clashing with a base member.
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.RequestData;
        }
    }

    /// <summary>
    /// 响应
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.ResponseData)]
    public class ResponseData : MySerializable
    {
        /// <summary>
        /// Like RequestData, ResponseData has no keyed fields, leaving key 0 free for subclasses.
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ResponseData;
        }
    }
    
    /// <summary>
    /// 组件心跳
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.ManagerAliveData)]
    public class ManagerAliveData : MySerializable
    {
        /// <summary>
        /// The message's single payload is this int at key 0.
        /// </summary>
        [MessagePack.Key(0)] public int Weight;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ManagerAliveData;
        }
    }
    
    /// <summary>
    /// 广播请求
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.BroadcastRequest)]
    public class BroadcastRequest : MySerializable
    {
        [MessagePack.Key(0)] public int ReqType;
        /// <summary>
        /// Req is typed object, so a value of any type can be placed here; ReqType sits beside it
        /// at key 0.
        /// </summary>
        [MessagePack.Key(1)] public object Req;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.BroadcastRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerAwardRequest)]
    public class PlayerAwardRequest : RequestData
    {
        /// <summary>
        /// DataList starts empty, while SourceData starts null and must be assigned by the sender
        /// if it is needed.
        /// </summary>
        [MessagePack.Key(0)] public List<PlayerSingleAwardData> DataList = new List<PlayerSingleAwardData>();
        [MessagePack.Key(1)] public AwardSourceData SourceData;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerAwardRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerAwardRequestList)]
    public class PlayerAwardRequestList : RequestData
    {
        /// <summary>
        /// Batches several award requests into one; each entry keeps its own DataList and
        /// SourceData.
        /// </summary>
        [MessagePack.Key(0)] public List<PlayerAwardRequest> DataList = new List<PlayerAwardRequest>();

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerAwardRequestList;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerGameNextRoundRequest)]
    public class PlayerGameNextRoundRequest : MessageData
    {
        /// <summary>
        /// GameId and CurRound are the whole payload, at keys 0 and 1.
        /// </summary>
        [MessagePack.Key(0)] public long GameId;
        
        [MessagePack.Key(1)] public int CurRound;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerGameNextRoundRequest;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerAwardMsg)]
    public class PlayerAwardMsg : MessageData
    {
        /// <summary>
        /// Carries AwardData entries, whereas PlayerAwardRequest carries PlayerSingleAwardData
        /// entries; both pair the list with an AwardSourceData at key 1.
        /// </summary>
        [MessagePack.Key(0)] public List<AwardData> DataList = new List<AwardData>();
        
        [MessagePack.Key(1)] public AwardSourceData SourceData;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerAwardMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerChangeMapRequest)]
    public class PlayerChangeMapRequest : RequestData
    {
        [MessagePack.Key(0)] public MapType MapType;

        [MessagePack.Key(1)] public int ClassId;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerChangeMapRequest;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerGameRecordMsg)]
    public class PlayerGameRecordMsg : MessageData
    {
        /// <summary>
        /// Entries are typed as MessageData, so any MessageData subclass can be recorded; the list
        /// starts empty.
        /// </summary>
        [MessagePack.Key(0)] public List<MessageData> RecordList = new List<MessageData>();

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerGameRecordMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerBagUpdateMsg)]
    public class PlayerBagUpdateMsg : MessageData
    {
        [MessagePack.Key(0)] public int Index;

        [MessagePack.Key(1)] public int Count;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerBagUpdateMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerConnectMsg)]
    public class PlayerConnectMsg : MessageData
    {
        [MessagePack.Key(0)] public int Handle;

        [MessagePack.Key(1)] public Player Player;

        /// <summary>
        /// EnterLobby is initialized to true, so a sender that never assigns it sends true; Handle
        /// and Time default to 0.
        /// </summary>
        [MessagePack.Key(2)] public bool EnterLobby = true;

        [MessagePack.Key(3)] public long Time;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerConnectMsg;
        }
    }

    /// <summary>
    /// This and the following debug requests declare no ExplicitOpcode attribute; their code is
    /// given only by GetOpCode.
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugApplySkillRequest : RequestData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public int CharacterId;

        [MessagePack.Key(2)] public int SkillIndex;
        
        [MessagePack.Key(3)] public Pos2d TargetPos;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugApplySkillRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugChangeEquipRequest : RequestData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public int CharacterId;

        [MessagePack.Key(2)] public int EquipId;

        [MessagePack.Key(3)] public int Level;

        [MessagePack.Key(4)] public int UpgradeLevel;

        /// <summary>
        /// RefineLevels has no initializer and may be null.
        /// </summary>
        [MessagePack.Key(5)] public List<int> RefineLevels;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugChangeEquipRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugChangeSkillRequest : RequestData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public int CharacterId;

        [MessagePack.Key(2)] public int SkillIndex;
        
        [MessagePack.Key(3)] public int SkillId;
        
        [MessagePack.Key(4)] public int Level;

        [MessagePack.Key(5)] public int Rank;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugChangeSkillRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugMoveRequest : RequestData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public int CharacterId;
        
        [MessagePack.Key(2)] public Pos2d TargetPos;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugMoveRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugSpawnMonsterRequest : RequestData
    {
        [MessagePack.Key(0)] public long GameId;

        [MessagePack.Key(1)] public int MonsterId;

        [MessagePack.Key(2)] public int Level;

        [MessagePack.Key(3)] public int Faction;
        
        [MessagePack.Key(4)] public Pos2d Pos;

        [MessagePack.Key(5)] public Direction Rot;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugSpawnMonsterRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerDebugStageMopupRequest : RequestData
    {
        /// <summary>
        /// The whole payload is one Count at key 0.
        /// </summary>
        [MessagePack.Key(0)] public int Count;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerDebugStageMopupRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerGameEndListenerData)]
    public class PlayerGameEndListenerData : MySerializable
    {
        [MessagePack.Key(0)] public long MapId;

        [MessagePack.Key(1)] public long PlayerId;
        
        /// <summary>
        /// UserData is base-typed and optional, so any payload class or null can travel with the
        /// map and player ids.
        /// </summary>
        [MessagePack.Key(2)] public MySerializable UserData;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerGameEndListenerData;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerMapMoveRequest)]
    public class PlayerMapMoveRequest : RequestData
    {
        [MessagePack.Key(0)] public long MapId;
        
        /// <summary>
        /// Path is a list of Unity vectors with no initializer; MoveMask is a plain int at key 2.
        /// </summary>
        [MessagePack.Key(1)] public List<UnityEngine.Vector3> Path;

        [MessagePack.Key(2)] public int MoveMask;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerMapMoveRequest;
        }
    }

    public class PlayerEndUseFurnitureRequest : MySerializable
    {
        [MessagePack.Key(0)] public long MapId;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEndUseFurnitureRequest;
        }
    }

    /// <summary>
    /// These three records have no opcode of their own and appear as list entries of
    /// PlayerHomeFurnitureEditRequest.
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    public class PlayerHomeFurnitureEditAddInfo
    {
        [MessagePack.Key(0)] public int ClassId;

        [MessagePack.Key(1)] public UnityEngine.Vector3 Pos;
    }
    
    [MessagePack.MessagePackObject(false)]
    public class PlayerHomeFurnitureEditRemoveInfo
    {
        [MessagePack.Key(0)] public int EntityId;
    }
    
    [MessagePack.MessagePackObject(false)]
    public class PlayerHomeFurnitureEditMoveInfo
    {
        [MessagePack.Key(0)] public int EntityId;

        [MessagePack.Key(1)] public UnityEngine.Vector3 Pos;
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerHomeFurnitureEditRequest)]
    public class PlayerHomeFurnitureEditRequest : RequestData
    {
        /// <summary>
        /// One request can carry adds, removes and moves together; add entries name a ClassId and
        /// position, while remove and move entries refer to an EntityId. None of the three lists
        /// has an initializer, so any may be null.
        /// </summary>
        [MessagePack.Key(0)] public long MapId;

        [MessagePack.Key(1)] public List<PlayerHomeFurnitureEditAddInfo> AddInfos;

        [MessagePack.Key(2)] public List<PlayerHomeFurnitureEditRemoveInfo> RemoveInfos;

        [MessagePack.Key(3)] public List<PlayerHomeFurnitureEditMoveInfo> MoveInfos;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerHomeFurnitureEditRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.PlayerSingleAwardData)]
    public class PlayerSingleAwardData : MySerializable
    {
        [MessagePack.Key(0)] public int Id;

        [MessagePack.Key(1)] public int Amount;

        /// <summary>
        /// ParamDict maps string keys to ItemParam values and may be null.
        /// </summary>
        [MessagePack.Key(2)] public Dictionary<string, ItemParam> ParamDict;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerSingleAwardData;
        }
    }

    public class PlayerItemMergeRequest : MySerializable
    {
        [MessagePack.Key(0)] public int ItemId;
        
        [MessagePack.Key(1)] public int Amount;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerItemMergeRequest;
        }
    }

    public class PlayerItemSplitRequest : MySerializable
    {
        /// <summary>
        /// ItemIndexDict maps ints to ints and has no initializer.
        /// </summary>
        [MessagePack.Key(0)] public Dictionary<int, int> ItemIndexDict;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerItemSplitRequest;
        }
    }

    public class PlayerEquipSkillRequest : MySerializable
    {
        [MessagePack.Key(0)] public ItemType SkillKind;
        
        [MessagePack.Key(1)] public int Slot;

        [MessagePack.Key(2)] public int Index;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEquipSkillRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerEquipLevelUpRequest : MySerializable
    {
        [MessagePack.Key(0)] public int EquipIndex;

        /// <summary>
        /// Materials maps ints to ints and may be null.
        /// </summary>
        [MessagePack.Key(1)] public Dictionary<int, int> Materials;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEquipLevelUpRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerEquipLevelUpResponse : MySerializable
    {
        /// <summary>
        /// Nests a PlayerRemoveItemsResponse alongside the resulting Level and Exp.
        /// </summary>
        [MessagePack.Key(0)] public PlayerRemoveItemsResponse RemoveItems;
        
        [MessagePack.Key(1)] public int Level;
        
        [MessagePack.Key(2)] public int Exp;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEquipLevelUpResponse;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerEquipRefineRequest : MySerializable
    {
        [MessagePack.Key(0)] public int EquipIndex;

        [MessagePack.Key(1)] public List<int> MaterialsIndex;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEquipRefineRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    public class PlayerEquipRefineResponse : MySerializable
    {
        /// <summary>
        /// Pairs a PlayerRemoveItemsResponse with a PropIndex list, which may be null.
        /// </summary>
        [MessagePack.Key(0)] public PlayerRemoveItemsResponse RemoveItems;

        [MessagePack.Key(1)] public List<int> PropIndex;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.PlayerEquipRefineResponse;
        }
    }
}
