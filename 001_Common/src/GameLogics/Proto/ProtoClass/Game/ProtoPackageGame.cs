/*
 * Defines the game-session payloads: a start message carrying an EcContainer and a faction number,
 * a result message, create and enter exchanges, entity add and remove notices, and the request
 * that sets up a new game. Step data nests three levels deep: GamePackMsg holds GameRoundMsg
 * entries, each holding GameStepMsg entries whose body is a byte array tagged with MsgType and a
 * float Time. All types use integer MessagePack keys and return their Opcode from GetOpCode.
 */
using System.Collections.Generic;

namespace Common
{
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameStartMsg)]
    public class GameStartMsg : MessageData
    {
        [MessagePack.Key(0)] public EcContainer Game;

        [MessagePack.Key(1)] public int Faction;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameStartMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameResultMsg)]
    public class GameResultMsg : MessageData
    {
        [MessagePack.Key(0)] public int GameClassId;

        [MessagePack.Key(1)] public long GameId;

        [MessagePack.Key(2)] public bool Win;
        
        [MessagePack.Key(3)] public int WinFaction;
        
        [MessagePack.Key(4)] public int Round;
        
        /// <summary>
        /// AwardList has no initializer and may be null, unlike the step and round lists below,
        /// which start empty.
        /// </summary>
        [MessagePack.Key(5)] public List<AwardData> AwardList;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameResultMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameRoundMsg)]
    public class GameRoundMsg : MessageData
    {
        /// <summary>
        /// StepList starts empty, so steps can be appended straight away.
        /// </summary>
        [MessagePack.Key(0)] public List<GameStepMsg> StepList = new List<GameStepMsg>();

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameRoundMsg;
        }
    }
    
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GamePackMsg)]
    public class GamePackMsg : MessageData
    {
        /// <summary>
        /// RoundList starts empty; each round in it holds its own step list.
        /// </summary>
        [MessagePack.Key(0)] public List<GameRoundMsg> RoundList = new List<GameRoundMsg>();

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GamePackMsg;
        }
    }
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameCreateResponse)]
    public class GameCreateResponse : ResponseData
    {
        /// <summary>
        /// Reports NodeId, Handle and the new GameId, the same shape MapCreateResponse uses with a
        /// MapId.
        /// </summary>
        [MessagePack.Key(0)] public int NodeId;

        [MessagePack.Key(1)] public int Handle;

        [MessagePack.Key(2)] public long GameId;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameCreateResponse;
        }
    }
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameEnterRequest)]
    public class GameEnterRequest : RequestData
    {
        [MessagePack.Key(0)] public List<GamePlayerInfo> PlayerList;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameEnterRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameEntityRemoveMsg)]
    public class GameEntityRemoveMsg : MessageData
    {
        [MessagePack.Key(0)] public int EntityId;

        [MessagePack.Key(1)] public MySerializable UserData;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameEntityRemoveMsg;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameEntityAddMsg)]
    public class GameEntityAddMsg : MessageData
    {
        [MessagePack.Key(0)] public EcEntity Entity;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameEntityAddMsg;
        }
    }

    /// <summary>
    /// 让游戏开始的请求
    /// </summary>
    [MessagePack.MessagePackObject(false)]
    public class GameStartRequest : MySerializable
    {
        [MessagePack.Key(0)] public int ClassId;

        /// <summary>
        /// Level is a float here, while the Level fields of the debug and equip requests are ints.
        /// </summary>
        [MessagePack.Key(1)] public float Level;

        [MessagePack.Key(2)] public List<GameMonsterInfo> Monsters;

        [MessagePack.Key(3)] public List<int> AwardRules;

        [MessagePack.Key(4)] public bool IsAwardBagItems; //奖励是否放到背包里 如果奖励是道具类型 反之进入待领取奖励列表
        /// <summary>
        /// Nests a PlayerGameEndListenerData, whose UserData can carry any MySerializable.
        /// </summary>
        [MessagePack.Key(5)] public PlayerGameEndListenerData ListenerData;

        [MessagePack.Key(6)] public int StageId;

        /// <summary>
        /// FaildReward maps ints to ints and has no initializer.
        /// </summary>
        [MessagePack.Key(7)] public Dictionary<int, int> FaildReward;

        [MessagePack.Key(8)] public List<FactionInfo> FactionInfoList; // 关卡阵营信息

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameStartRequest;
        }
    }

    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.GameStepMsg)]
    public class GameStepMsg : MessageData
    {
        [MessagePack.Key(0)] public int MsgType;

        /// <summary>
        /// Data is a raw byte array; this class does not interpret it and leaves its layout to
        /// whatever MsgType denotes.
        /// </summary>
        [MessagePack.Key(1)] public byte[] Data;

        [MessagePack.Key(2)] public float Time;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.GameStepMsg;
        }
    }
}
