/*
 * Serializes the award messages as positional MessagePack arrays and rebuilds them by array index.
 * PlayerAwardRequestList holds a list of PlayerAwardRequest, each of which holds a list of
 * PlayerSingleAwardData plus an AwardSourceData; PlayerAwardMsg pairs a list of AwardData with the
 * same source type. Nested lists, dictionaries and Common types are encoded by formatters looked
 * up on the resolver, not by direct calls between these classes. Every Serialize returns the bytes
 * it wrote and every Deserialize reports the bytes it consumed in readSize, which the parent
 * formatter uses to move its offset to the next element.
 */
using Common;

using MessagePack;

using System.Collections.Generic;

namespace MessagePack.Formatters.Common
{
    /// <summary>
    /// Writes a PlayerAwardMsg as a two-element array with DataList at index 0 and SourceData at
    /// index 1, and reads it back by the same indices.
    /// </summary>
    public sealed class PlayerAwardMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardMsg>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardMsg value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // The 2 must match the two values written next. Adding a field means raising this
            // count and adding a case with the same index in Deserialize.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);

            // GetFormatterWithVerify throws when the resolver has no formatter for the requested
            // type, so List<AwardData> and AwardSourceData must both be resolvable.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.AwardData>>().Serialize(ref bytes, offset, value.DataList, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Serialize(ref bytes, offset, value.SourceData, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.PlayerAwardMsg Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // The length comes from the payload, not from this class, so arrays with fewer or more
            // than two elements are both accepted.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __DataList__ = default(global::System.Collections.Generic.List<global::Common.AwardData>);
            var __SourceData__ = default(global::Common.AwardSourceData);

            // Example: a payload of length 1 sets only DataList and leaves SourceData null. A
            // payload of length 3 reads both fields and skips index 2 with ReadNextBlock.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __DataList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.AwardData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __SourceData__ = formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // Reports the total consumed since startOffset, header included, instead of the size
            // of the last element.
            readSize = offset - startOffset;

            // The properties are assigned only after the loop, so a read that throws partway
            // through produces no partial object.
            var ____result = new global::Common.PlayerAwardMsg();
            ____result.DataList = __DataList__;
            ____result.SourceData = __SourceData__;
            return ____result;
        }
    }

    /// <summary>
    /// Writes PlayerSingleAwardData as [Id, Amount, ParamDict]. The two ints go straight through
    /// MessagePackBinary, and the dictionary goes through the resolver.
    /// </summary>
    public sealed class PlayerSingleAwardDataFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerSingleAwardData>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerSingleAwardData value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Three elements follow: two ints and one dictionary. The header count must change
            // together with them.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);

            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Id);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Amount);
            // The dictionary formatter needs the resolver to supply formatters for both string and
            // ItemParam.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, ItemParam>>().Serialize(ref bytes, offset, value.ParamDict, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.PlayerSingleAwardData Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __Id__ = default(int);
            var __Amount__ = default(int);
            var __ParamDict__ = default(global::System.Collections.Generic.Dictionary<string, ItemParam>);

            // Element 0 is always taken as Id and element 1 as Amount, whatever the sender meant.
            // Writer and reader therefore agree on positions, not names. A payload of length 2
            // leaves ParamDict null.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __Id__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 1:
                        __Amount__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __ParamDict__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, ItemParam>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // The reported size spans the header plus every element read or skipped.
            readSize = offset - startOffset;

            // Before this point, values live in locals that start at their defaults. Id and Amount
            // are 0 and ParamDict is null when their elements are absent.
            var ____result = new global::Common.PlayerSingleAwardData();
            ____result.Id = __Id__;
            ____result.Amount = __Amount__;
            ____result.ParamDict = __ParamDict__;
            return ____result;
        }
    }

    /// <summary>
    /// Writes PlayerAwardRequest in the same two-slot shape as PlayerAwardMsg, but its list holds
    /// PlayerSingleAwardData instead of AwardData.
    /// </summary>
    public sealed class PlayerAwardRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardRequest>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardRequest value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Two elements: the request list at index 0 and the source at index 1.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 2);

            // The list elements are encoded by whatever formatter the resolver returns for
            // PlayerSingleAwardData.
            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>>().Serialize(ref bytes, offset, value.DataList, formatterResolver);
            offset += formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Serialize(ref bytes, offset, value.SourceData, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.PlayerAwardRequest Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // Reading the header first gives both the element count and the header size, which is
            // added to offset before the first element.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __DataList__ = default(global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>);
            var __SourceData__ = default(global::Common.AwardSourceData);

            // Index 0 fills DataList and index 1 fills SourceData. Any further index is skipped
            // whole, so extra trailing elements do not break parsing.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __DataList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerSingleAwardData>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __SourceData__ = formatterResolver.GetFormatterWithVerify<global::Common.AwardSourceData>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // The total covers the header and all elements, as the enclosing formatter expects.
            readSize = offset - startOffset;

            var ____result = new global::Common.PlayerAwardRequest();
            ____result.DataList = __DataList__;
            ____result.SourceData = __SourceData__;
            return ____result;
        }
    }

    /// <summary>
    /// Wraps the single DataList field of PlayerAwardRequestList in a one-element array.
    /// </summary>
    public sealed class PlayerAwardRequestListFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Common.PlayerAwardRequestList>
    {

        public int Serialize(ref byte[] bytes, int offset, global::Common.PlayerAwardRequestList value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // Even a single field is written inside an array header. The reader therefore sees a
            // header of 1 followed by the list, not a bare list.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 1);

            offset += formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerAwardRequest>>().Serialize(ref bytes, offset, value.DataList, formatterResolver);
            return offset - startOffset;
        }

        public global::Common.PlayerAwardRequestList Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            // A length of 0 means no case runs and DataList stays null, yet readSize still counts
            // the header byte.
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __DataList__ = default(global::System.Collections.Generic.List<global::Common.PlayerAwardRequest>);

            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        // The nested list decoding consumes every PlayerAwardRequest in one step.
                        // Its readSize moves offset past the whole list.
                        __DataList__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Common.PlayerAwardRequest>>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // Total consumed, measured from the nil check's start position.
            readSize = offset - startOffset;

            var ____result = new global::Common.PlayerAwardRequestList();
            ____result.DataList = __DataList__;
            return ____result;
        }
    }
}
