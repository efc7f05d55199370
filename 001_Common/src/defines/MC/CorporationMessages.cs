/*
 * Holds a corporation record for MessagePack serialization, with its fields at fixed integer keys
 * 0 to 5 and GetOpCode returning the same opcode its ExplicitOpcode attribute declares.
 */
using GFrameCore;
using MessagePack;
using System.Collections.Generic;

namespace Common {
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.Corporation)]
    public class Corporation : MySerializable {
        [Key(0)]
        public long Id;

        [Key(1)]
        public string Name;

        [Key(2)]
        public int Level;

        [Key(3)]
        public List<int> PlayerIds = new List<int>();

        [Key(4)]
        public long MapId;

        [Key(5)]
        public Dictionary<int, ItemData> Items = new Dictionary<int, ItemData>();

        public override ushort GetOpCode() {
            return (ushort)Opcode.Corporation;
        }
    }
}
