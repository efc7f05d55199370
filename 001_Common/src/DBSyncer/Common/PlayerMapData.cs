/*
 * Holds one map entry for a player in Player.Maps. NodeId and Handle are left out of both
 * MessagePack and JSON serialization, so they carry runtime values that Player.ActiveMap sets.
 */
using MessagePack;
using Newtonsoft.Json;

using GFrameCore;


namespace Common {
    [ExplicitOpcode((ushort)NetDefine.PlayerMapData)]
    [MessagePackObject()]
    [JsonObject]
    public class PlayerMapData : MySerializable {
        [Key(0)]
        public MapType MapType;
        [Key(1)]
        public long MapId;
        [Key(2)]
        public int ClassId;
        [Key(3)]
        public bool Active;
        [IgnoreMember]//不需在客户端序列化
        [JsonIgnore]
        public int NodeId;
        [IgnoreMember]//不需在客户端序列化
        [JsonIgnore]
        public int Handle;

        public override ushort GetOpCode() {
            return (ushort)NetDefine.PlayerMapData;
        }
    }


}
