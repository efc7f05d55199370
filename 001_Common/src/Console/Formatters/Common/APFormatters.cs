/*
 * Converts PCLoadOrPrepareResponse objects to and from MessagePack as a three-element array in the
 * order Ip, Port, Handle. Serialize takes the buffer by ref so the write calls can replace it with
 * a larger array, and returns the bytes written. Deserialize reads the elements by position and
 * reports the bytes consumed, so a caller can move on to the next value in the same buffer.
 */
using MessagePack;

using Common;

namespace MessagePack.Formatters.Common
{
    public sealed class PCLoadOrPrepareResponseFormatter : IMessagePackFormatter<global::Common.PCLoadOrPrepareResponse>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.PCLoadOrPrepareResponse value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            if (value == null) return global::MessagePack.MessagePackBinary.WriteNil(ref bytes, offset);

            var startOffset = offset;
            // The count 3 must equal the number of fields written below and the number of cases in
            // Deserialize. The fixarray header this writes can only encode counts 0 to 15.
            offset += global::MessagePack.MessagePackBinary.WriteFixedArrayHeaderUnsafe(ref bytes, offset, 3);
            offset += formatterResolver.GetFormatterWithVerify<string>().Serialize(ref bytes, offset, value.Ip, formatterResolver);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Port);
            offset += global::MessagePack.MessagePackBinary.WriteInt32(ref bytes, offset, value.Handle);
            return offset - startOffset;
        }

        public global::Common.PCLoadOrPrepareResponse Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            if (global::MessagePack.MessagePackBinary.IsNil(bytes, offset))
            {
                // WriteNil emits a single byte, so a nil on the read side consumes exactly one
                // byte.
                readSize = 1;
                return null;
            }

            var startOffset = offset;
            var length = global::MessagePack.MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
            offset += readSize;

            var __Ip__ = default(string);
            var __Port__ = default(int);
            var __Handle__ = default(int);

            // Each case sets readSize, and the loop step adds it to offset. With an array length
            // of 2, Handle stays 0. With a length of 5, elements 3 and 4 are skipped by
            // ReadNextBlock.
            for (int i = 0; i < length; i++, offset += readSize)
            {
                var __key__ = i;
                switch (__key__)
                {
                    case 0:
                        __Ip__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(bytes, offset, formatterResolver, out readSize);
                        break;
                    case 1:
                        __Port__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    case 2:
                        __Handle__ = global::MessagePack.MessagePackBinary.ReadInt32(bytes, offset, out readSize);
                        break;
                    default:
                        readSize = global::MessagePack.MessagePackBinary.ReadNextBlock(bytes, offset);
                        break;
                }
            }
            // Overwrites the size of the last element with the total consumed since startOffset,
            // header included. An enclosing formatter adds this total to its own offset.
            readSize = offset - startOffset;

            var ____result = new global::Common.PCLoadOrPrepareResponse();
            ____result.Ip = __Ip__;
            ____result.Port = __Port__;
            ____result.Handle = __Handle__;
            return ____result;
        }
    }
}
