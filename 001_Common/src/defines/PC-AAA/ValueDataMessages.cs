/*
 * Wraps single values and simple collections in MessagePack objects so they can be passed where a
 * MySerializable is required. Each wrapper holds its payload at key 0 and reports its own opcode.
 * IntDictData and StringArrayData also convert implicitly to and from their collection types, so
 * callers can pass a plain Dictionary or List where the wrapper is expected and unwrap it just as
 * easily.
 */
using GFrameCore;
using MessagePack;

namespace Common {
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.BoolData)]
    public class BoolData : MySerializable {
        [Key(0)]
        public bool Val;

        public override ushort GetOpCode() {
            return (ushort)Opcode.BoolData;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.StringData)]
    public class StringData : MySerializable {
        [Key(0)]
        public string Val;

        public override ushort GetOpCode() {
            return (ushort)Opcode.StringData;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.IntData)]
    public class IntData : MySerializable {
        [Key(0)]
        public int Val;

        public override ushort GetOpCode() {
            return (ushort)Opcode.IntData;
        }
    }

    #region bug
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.IntDictData)]
    public class IntDictData : MySerializable {
        [Key(0)]
        public System.Collections.Generic.Dictionary<int, int> Dict = new System.Collections.Generic.Dictionary<int, int>();
        /// <summary>
        /// Returns the wrapped dictionary itself, not a copy, so changes made through the result
        /// show up in the wrapper; a null wrapper converts to null.
        /// </summary>
        public static implicit operator System.Collections.Generic.Dictionary<int, int>(IntDictData d) {
            return d == null ? null : d.Dict;
        }
        /// <summary>
        /// Copies the source into a new dictionary, so later changes to the caller's dictionary do
        /// not reach the wrapper; a null dictionary stays null.
        /// </summary>
        public static implicit operator IntDictData(System.Collections.Generic.Dictionary<int, int> l) {
            return l == null ? null : new IntDictData { Dict = new System.Collections.Generic.Dictionary<int, int>(l) };
        }
        public override ushort GetOpCode() {
            return (ushort)Opcode.IntDictData;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.StringArrayData)]
    public class StringArrayData : MySerializable {
        [Key(0)]
        public System.Collections.Generic.List<string> List = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Works like the dictionary wrapper: the list is handed out by reference in this direction
        /// and copied in the other, with null mapping to null both ways.
        /// </summary>
        public static implicit operator System.Collections.Generic.List<string>(StringArrayData d) {
            return d == null ? null : d.List;
        }
        public static implicit operator StringArrayData(System.Collections.Generic.List<string> l) {
            return l == null ? null : new StringArrayData { List = new System.Collections.Generic.List<string>(l) };
        }
        public override ushort GetOpCode() {
            return (ushort)Opcode.StringArrayData;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.UIntData)]
    public class UIntData : MySerializable {
        /// <summary>
        /// Unsigned counterpart of IntData, with its own opcode so the receiver can tell the two
        /// apart.
        /// </summary>
        [Key(0)]
        public uint Val;

        public override ushort GetOpCode() {
            return (ushort)Opcode.UIntData;
        }
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.LongData)]
    public class LongData : MySerializable {
        [Key(0)]
        public long Val;

        public override ushort GetOpCode() {
            return (ushort)Opcode.LongData;
        }
    }
    #endregion bug
}
