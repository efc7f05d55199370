/*
 * Defines plain data messages serialized with MessagePack: requests and responses for map
 * movement, stage play, chests, equipment, skills and furniture, award-source records, connection
 * and node-status replies, a task update, and two wrappers around position values. Each class
 * marks its fields with integer Key attributes, which fix each field's position in the serialized
 * array. Each class also overrides GetOpCode to return its own Opcode member cast to ushort, which
 * identifies the message type. Many classes also carry an ExplicitOpcode attribute naming that
 * same member. Some messages nest others, and the award-source types extend a shared base whose
 * key numbering they continue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;
using PBLib;
using Newtonsoft.Json;
using Common;

namespace Common
{
    /// <summary>
    /// Integer keys are positional, so renumbering or reusing a Key here or in any class below
    /// changes the serialized layout, and a peer using the old numbering would read values into the
    /// wrong fields.
    /// </summary>
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerMapStopRequest)]
    public class PlayerMapStopRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public Vector3 StopPos;
        /// <summary>
        /// Returns the same Opcode member that the ExplicitOpcode attribute above names; the
        /// classes below follow this same pattern.
        /// </summary>
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerMapStopRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerMopUpStageRequest)]
    public class PlayerMopUpStageRequest : MySerializable
    {
        [Key(0)]
        public int StageId;
        [Key(1)]
        public int Count;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerMopUpStageRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerMopUpStageResponse)]
    public class PlayerMopUpStageResponse : MySerializable
    {
        /// <summary>
        /// Nests a whole PlayerRemoveItemsResponse, so its Items and SourceData travel inside this
        /// message.
        /// </summary>
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItemRep;
        /// <summary>
        /// AwardList has no initializer and stays null until assigned, whereas StageCountDict below
        /// starts as an empty dictionary and is non-null on any freshly constructed instance.
        /// </summary>
        [Key(1)]
        public List<PlayerAwardMsg> AwardList;
        [Key(2)]
        public Dictionary<int,int> StageCountDict = new Dictionary<int, int>();
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerMopUpStageResponse;
        }
    }
    public class PlayerOpenChestRequest : MySerializable
    {
        [Key(0)]
        public int ChestId;
        [Key(1)]
        public int OpenCount;
        [Key(2)]
        public int CostItemId;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerOpenChestRequest;
        }
    }
    [MessagePackObject]
    public class PlayerRemoveItemsResponse : ResponseData
    {
        /// <summary>
        /// No initializer, so Items is null until a sender fills it.
        /// </summary>
        [Key(0)]
        public Dictionary<int, int> Items;
        /// <summary>
        /// Typed as the AwardSourceData base, so it can hold an AsCookie, AsGameEnd or AsMapEntity
        /// instance, since each of those derives from it.
        /// </summary>
        [Key(1)]
        public AwardSourceData SourceData;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerRemoveItemsResponse;
        }
    }
    [MessagePackObject]
    public class PlayerSkillLevelUpRequest : MySerializable
    {
        [Key(0)]
        public int SkillId;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerSkillLevelUpRequest;
        }
    }
    [MessagePackObject]
    public class PlayerSkillLevelUpResponse : ResponseData
    {
        /// <summary>
        /// Embeds the removal result alongside the resulting Level, so one reply carries both.
        /// </summary>
        [Key(0)]
        public PlayerRemoveItemsResponse RemoveItems;
        [Key(1)]
        public int Level;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerSkillLevelUpResponse;
        }
    }
    /// <summary>
    /// Has the same three fields as PlayerStageStageRequest below; only the opcode tells the two
    /// apart.
    /// </summary>
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageBattleRequest)]
    public class PlayerStageBattleRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public int EntityId;
        [Key(2)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageBattleRequest;
        }
    }
    /// <summary>
    /// Shares its MapId and Pos layout with PlayerWorldExploreRequest and PlayerWorldFlyRequest;
    /// the opcode is what distinguishes them.
    /// </summary>
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageLandRequest)]
    public class PlayerStageLandRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageLandRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageStageRequest)]
    public class PlayerStageStageRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public int EntityId;
        [Key(2)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageStageRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageSubmitSimpleData)]
    public class PlayerStageSubmitSimpleData : MySerializable
    {
        /// <summary>
        /// Serves as the element type of PlayerStageSubmitRequest.DataList, and has its own opcode
        /// as well.
        /// </summary>
        [Key(0)]
        public int ItemIndex;
        [Key(1)]
        public int ItemId;
        [Key(2)]
        public int Count;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageSubmitSimpleData;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageSubmitRequest)]
    public class PlayerStageSubmitRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public int EntityId;
        /// <summary>
        /// Starts as an empty list, so a request built without adding entries still serializes a
        /// list rather than null.
        /// </summary>
        [Key(2)]
        public List<PlayerStageSubmitSimpleData> DataList = new List<PlayerStageSubmitSimpleData>();
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageSubmitRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStageTouchRequest)]
    public class PlayerStageTouchRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public int EntityId;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStageTouchRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerStartStageRequest)]
    public class PlayerStartStageRequest : MySerializable
    {
        [Key(0)]
        public int StageId;
        /// <summary>
        /// Nests a PlayerGameEndListenerData object that is null unless set.
        /// </summary>
        [Key(1)]
        public PlayerGameEndListenerData ListenerData;
        [Key(2)]
        public bool IsAwardBagItem;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerStartStageRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerSwitchMapRequest)]
    public class PlayerSwitchMapRequest : RequestData
    {
        [Key(0)]
        public long SourceMapId;
        [Key(1)]
        public MapType TargetMapType;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerSwitchMapRequest;
        }
    }
    public class PlayerTakeOffEquipRequest : MySerializable
    {
        [Key(0)]
        public EquipPos EquipPos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerTakeOffEquipRequest;
        }
    }
    public class PlayerTakeOffSkillRequest : MySerializable
    {
        [Key(0)]
        public ItemType SkillKind;
        [Key(1)]
        public int Slot;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerTakeOffSkillRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerTransferRequest)]
    public class PlayerTransferRequest : RequestData
    {
        [Key(0)]
        public int MsgType;
        /// <summary>
        /// Declared as the MySerializable base type, so any message class in this set can be placed
        /// here, with MsgType carried next to it as key 0.
        /// </summary>
        [Key(1)]
        public MySerializable MsgData;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerTransferRequest;
        }
    }
    public class PlayerUseFurnitureRequest : MySerializable
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public int FurnitureId;
        /// <summary>
        /// The field shares the name of its type, HomeBehaviour.
        /// </summary>
        [Key(2)]
        public HomeBehaviour HomeBehaviour;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerUseFurnitureRequest;
        }
    }
    public class PlayerWearEquipRequest : MySerializable
    {
        [Key(0)]
        public EquipPos EquipPos;
        [Key(1)]
        public int Index;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerWearEquipRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerWorldExploreRequest)]
    public class PlayerWorldExploreRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerWorldExploreRequest;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PlayerWorldFlyRequest)]
    public class PlayerWorldFlyRequest : RequestData
    {
        [Key(0)]
        public long MapId;
        [Key(1)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerWorldFlyRequest;
        }
    }
    /// <summary>
    /// Extends AwardSourceData, so its serialized form holds the inherited keys 0 to 2 followed by
    /// its own.
    /// </summary>
    [MessagePackObject]
    public class AsCookie : AwardSourceData
    {
        /// <summary>
        /// Key 3 continues after the base class's keys 0 to 2, so this field takes the next array
        /// slot instead of colliding with an inherited one.
        /// </summary>
        [Key(3)]
        public int Cookie;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.AsCookie;
        }
    }
    [MessagePackObject]
    public class AsGameEnd : AwardSourceData
    {
        [Key(3)]
        public long GameId;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.AsGameEnd;
        }
    }
    [MessagePackObject]
    public class AsMapEntity : AwardSourceData
    {
        /// <summary>
        /// Keys 3 to 5 likewise follow the inherited 0 to 2 keys; AsMapEntity adds a map id, an
        /// entity id and a position.
        /// </summary>
        [Key(3)]
        public long MapId;
        [Key(4)]
        public int EntityId;
        [Key(5)]
        public Vector3 Pos;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.AsMapEntity;
        }
    }
    /// <summary>
    /// Base of the award-source types; each subclass overrides GetOpCode, so an instance reports
    /// its own opcode rather than this one.
    /// </summary>
    [MessagePackObject]
    public class AwardSourceData : MySerializable
    {
        [Key(0)]
        public SourceOperate SourceOperate;
        [Key(1)]
        public bool Agio;
        [Key(2)]
        public bool IsBagItem;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.AwardSourceData;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PCCreateResponse)]
    public class PCCreateResponse : ResponseData
    {
        /// <summary>
        /// Ip is null until set, while Port, Handle and PlayerId start at 0.
        /// </summary>
        [Key(0)]
        public string Ip;
        [Key(1)]
        public int Port = 0;
        [Key(2)]
        public int Handle = 0;
        [Key(3)]
        public long PlayerId = 0;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PCCreateResponse;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PCLoadOrPrepareResponse)]
    public class PCLoadOrPrepareResponse : ResponseData
    {
        /// <summary>
        /// Carries the same Ip, Port and Handle layout as PCCreateResponse but without a PlayerId.
        /// </summary>
        [Key(0)]
        public string Ip;
        [Key(1)]
        public int Port = 0;
        [Key(2)]
        public int Handle = 0;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PCLoadOrPrepareResponse;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PMAliveResponse)]
    public class PMAliveResponse : ResponseData
    {
        /// <summary>
        /// Holds two separate address strings, Ip and LanIp, which are null until set, plus Port,
        /// NodeId, Handle and Weight.
        /// </summary>
        [Key(0)]
        public string Ip;
        [Key(1)]
        public string LanIp;
        [Key(2)]
        public int Port;
        [Key(3)]
        public int NodeId;
        [Key(4)]
        public int Handle;
        [Key(5)]
        public int Weight;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PMAliveResponse;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.PMConnectRequest)]
    public class PMConnectRequest : RequestData
    {
        [Key(0)]
        public long PlayerId;

        /// <summary>
        /// Cookie starts at 0, while Version and ExtData are null unless the sender assigns them.
        /// </summary>
        [Key(1)]
        public int Cookie = 0;
        [Key(2)]
        public string Version;
        [Key(3)]
        public string ExtData;
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PMConnectRequest;
        }
    }
    [MessagePackObject]
    public class PlayerTaskUpdateMsg : MessageData
    {
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.PlayerTaskUpdateMsg;
        }
        /// <summary>
        /// The fields are declared after GetOpCode; only the Key numbers, not source order, decide
        /// their serialized positions.
        /// </summary>
        [Key(0)]
        public List<TaskData> TaskList = new List<TaskData>();
        /// <summary>
        /// Both lists start empty, so a message can carry updated tasks, removed ones, or neither
        /// without null checks.
        /// </summary>
        [Key(1)]
        public List<int> RemoveTaskList = new List<int>();
    }
    [MessagePackObject]
    public class Pos2dw: MySerializable
    {
        [Key(0)]
        public Pos2d Pos;
        /// <summary>
        /// Parameterless constructor that leaves Pos at its default value.
        /// </summary>
        public Pos2dw(){}
        public Pos2dw(Pos2d p)
        {
            this.Pos = p;
        }
        /// <summary>
        /// Unwraps by reading w.Pos, so converting a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator Pos2d(Pos2dw w)
        {
            return w.Pos;
        }
        /// <summary>
        /// Builds a new wrapper on every conversion and sets Pos through an initializer, which has
        /// the same effect as the one-argument constructor.
        /// </summary>
        public static implicit operator Pos2dw(Pos2d p)
        {
            return new Pos2dw(){
                Pos = p
            };
        }
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.Pos2dw;
        }
    }
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.Vector3w)]
    public class Vector3w : MySerializable
    {
        [Key(0)]
        public Vector3 Vec;
        /// <summary>
        /// Vector3 is a struct, so the returned value is a copy, and changing it leaves w.Vec
        /// unchanged.
        /// </summary>
        public static implicit operator Vector3(Vector3w w)
        {
            return w.Vec;
        }
        /// <summary>
        /// Lets a plain Vector3 be assigned where a Vector3w is expected, with a new wrapper
        /// allocated on each conversion.
        /// </summary>
        public static implicit operator Vector3w(Vector3 v)
        {
            return new Vector3w(){
                Vec = v
            };
        }
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.Vector3w;
        }
    }
}
