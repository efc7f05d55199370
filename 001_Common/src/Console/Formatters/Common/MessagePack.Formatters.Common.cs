/*
 * Provides MessagePack formatters for five Common enums. Each one encodes the value as its
 * underlying Int32 and decodes it with a plain cast. The wire value is the enum's numeric value
 * and not its name, so renumbering a member changes what stored or sent data decodes to.
 */
using System;
using MessagePack;
using MessagePack.Internal;


namespace MessagePack.Formatters.Common
{
    /// <summary>
    /// Serialize and Deserialize form an exact round trip for any Int32 value of ActionType.
    /// </summary>
    public sealed class ActionTypeFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Common.ActionType>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.ActionType value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            // WriteInt32 grows the buffer through the ref parameter when needed and returns the
            // number of bytes written, which becomes this formatter's result.
            return MessagePackBinary.WriteInt32(ref bytes, offset, (Int32)value);
        }

        public global::Common.ActionType Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            // ReadInt32 sets readSize. The cast does not check that the number is a defined
            // member, so an unknown value decodes to an undefined ActionType.
            return (global::Common.ActionType)MessagePackBinary.ReadInt32(bytes, offset, out readSize);
        }
    }

    /// <summary>
    /// Uses the same Int32 mapping, for SourceOperate.
    /// </summary>
    public sealed class SourceOperateFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Common.SourceOperate>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.SourceOperate value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            return MessagePackBinary.WriteInt32(ref bytes, offset, (Int32)value);
        }

        public global::Common.SourceOperate Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            return (global::Common.SourceOperate)MessagePackBinary.ReadInt32(bytes, offset, out readSize);
        }
    }

    /// <summary>
    /// Uses the same Int32 mapping, for HomeBehaviour.
    /// </summary>
    public sealed class HomeBehaviourFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Common.HomeBehaviour>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.HomeBehaviour value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            return MessagePackBinary.WriteInt32(ref bytes, offset, (Int32)value);
        }

        public global::Common.HomeBehaviour Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            return (global::Common.HomeBehaviour)MessagePackBinary.ReadInt32(bytes, offset, out readSize);
        }
    }

    /// <summary>
    /// Uses the same Int32 mapping, for Profession.
    /// </summary>
    public sealed class ProfessionFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Common.Profession>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.Profession value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            return MessagePackBinary.WriteInt32(ref bytes, offset, (Int32)value);
        }

        public global::Common.Profession Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            return (global::Common.Profession)MessagePackBinary.ReadInt32(bytes, offset, out readSize);
        }
    }

    /// <summary>
    /// Uses the same Int32 mapping, for Jingjie.
    /// </summary>
    public sealed class JingjieFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Common.Jingjie>
    {
        public int Serialize(ref byte[] bytes, int offset, global::Common.Jingjie value, global::MessagePack.IFormatterResolver formatterResolver)
        {
            return MessagePackBinary.WriteInt32(ref bytes, offset, (Int32)value);
        }

        public global::Common.Jingjie Deserialize(byte[] bytes, int offset, global::MessagePack.IFormatterResolver formatterResolver, out int readSize)
        {
            return (global::Common.Jingjie)MessagePackBinary.ReadInt32(bytes, offset, out readSize);
        }
    }
}
