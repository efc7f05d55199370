/*
 * Writes and reads polymorphic GSerializable objects by putting a two-byte opcode in front of each
 * payload and dispatching on it to a per-opcode serializer. The constructor builds the dispatch
 * table. It reads the names and values of the SerializeType enum, then uses reflection to read the
 * generated resolver's private static formatterMap. Each GSerializable subclass in that map whose
 * short type name matches an enum member name gets a Serializer<T> at that member's value. Opcode
 * 0 is reserved for null and carries only the header. GetResolvers and GetFormatters hand fresh
 * resolver and formatter arrays to the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MessagePack;
using MessagePack.Formatters;
using UnityEngine;
using Common;

namespace AutoMPG
{
    public class RootSerializer : GFrameCore.IRootSerializer
    {

        /// <summary>
        /// Each implementation writes or reads a whole record, header included, and reports its
        /// byte count with the two header bytes counted.
        /// </summary>
        interface ISerializer
        {
            int Serialize(ref byte[] bytes, int offset, object obj, IFormatterResolver solver);
            GFrameCore.GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize);
        }
        /// <summary>
        /// Fetches the formatter for T once, at construction. The payload starts two bytes past
        /// offset so it does not overwrite the opcode that RootSerializer.Serialize already wrote.
        /// For example, a 10-byte payload at offset 0 occupies bytes 2 to 11 and is reported as 12.
        /// </summary>
        class Serializer<T> : ISerializer where T : GFrameCore.GSerializable
        {
            private IMessagePackFormatter<T> myFormatter;
            public Serializer(IFormatterResolver resolver)
            {
                myFormatter = resolver.GetFormatterWithVerify<T>();
            }
            public int Serialize(ref byte[] bytes, int offset, object obj, IFormatterResolver solver)
            {
                return myFormatter.Serialize(ref bytes, offset + 2, obj as T, solver) + 2;
            }
            public GFrameCore.GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize)
            {
                T newObj = myFormatter.Deserialize(bytes, offset + 2, solver, out readSize);
                readSize += 2;
                return newObj;
            }
        }
        /// <summary>
        /// Handles opcode 0: nothing follows the header, so both directions report 2 bytes and
        /// reading yields null.
        /// </summary>
        class NullSerializer : ISerializer
        {
            public int Serialize(ref byte[] bytes, int offset, object obj, IFormatterResolver solver)
            {
                return 2;
            }
            public GFrameCore.GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize)
            {
                readSize = 2;
                return null;
            }
        }

        /// <summary>
        /// Indexed directly by opcode; a null slot means no serializer is registered for that
        /// opcode.
        /// </summary>
        ISerializer[] mySerializers;
        const ushort OPCODE_NULL = 0;

        public RootSerializer()
        {
            Init();
        }

        /// <summary>
        /// Returns a new array on each call, with the generated resolver listed first and the
        /// builtin resolver last.
        /// </summary>
        public IFormatterResolver[] GetResolvers()
        {
            return new IFormatterResolver[]
            {
MessagePack.Resolvers.GeneratedResolver.Instance
, MessagePack.Unity.UnityResolver.Instance
, MessagePack.Resolvers.AttributeFormatterResolver.Instance
, MessagePack.Resolvers.BuiltinResolver.Instance
    };
        }

        /// <summary>
        /// Returns one BaseSerializable wrapper per listed type, including one for GSerializable
        /// itself, as a new array on each call.
        /// </summary>
        public IMessagePackFormatter[] GetFormatters()
        {
            return new IMessagePackFormatter[]
{
new GFrameCore.BaseSerializable<global::Common.MySerializable>()
, new GFrameCore.BaseSerializable<global::Common.RequestData>()
, new GFrameCore.BaseSerializable<global::Common.ResponseData>()
, new GFrameCore.BaseSerializable<global::Common.EcComponent>()
, new GFrameCore.BaseSerializable<global::Common.ActionBaseComponent>()
, new GFrameCore.BaseSerializable<global::Common.EcModifaction>()
, new GFrameCore.BaseSerializable<global::Common.AwardSourceData>()
, new GFrameCore.BaseSerializable<global::Common.ItemParam>()
, new GFrameCore.BaseSerializable<global::Common.AuthInfo>()
, new GFrameCore.BaseSerializable<global::Common.GroundComponent>()
, new GFrameCore.BaseSerializable<global::Common.GameLogicComponent>()
, new GFrameCore.BaseSerializable<global::Common.MessageData>()
, new GFrameCore.BaseSerializable<GFrameCore.GSerializable>()
, new GFrameCore.BaseSerializable<global::Common.LoBaseComponent>()
, new GFrameCore.BaseSerializable<global::Common.LoBehaviourComponent>()
, new GFrameCore.BaseSerializable<global::Common.LoEventComponent>()
, new GFrameCore.BaseSerializable<global::Common.StageConditionComponent>()
, new GFrameCore.BaseSerializable<global::Common.StageResultComponent>()
, new GFrameCore.BaseSerializable<global::Common.StatusBaseComponent>()
};
        }

        void Init()
        {
            // ushort.MaxValue is 65535, so valid indices run from 0 through 65534.
            mySerializers = new ISerializer[ushort.MaxValue];
            mySerializers[OPCODE_NULL] = new NullSerializer();

            Dictionary<Type, Dictionary<string, ushort>> typeOpcodes = new Dictionary<Type, Dictionary<string, ushort>>();
            // The enum table must exist before Init runs, because Init looks up opcodes by type
            // name in it.
            ConstructOpcodeTable(typeof(SerializeType), typeOpcodes);
            Init(typeOpcodes[typeof(SerializeType)], "MessagePack.Resolvers.GeneratedResolverGetFormatterHelper", MessagePack.Resolvers.GeneratedResolver.Instance);
        }

        /// <summary>
        /// Maps each member name of an enum to its numeric value; a type already in typeOpcodes is
        /// skipped. Unboxing val to ushort works only when the enum's underlying type is ushort;
        /// any other underlying type throws InvalidCastException.
        /// </summary>
        void ConstructOpcodeTable(Type type, Dictionary<Type, Dictionary<string, ushort>> typeOpcodes)
        {
            if (typeOpcodes.ContainsKey(type))
                return;
            Dictionary<string, ushort> opcodes = new Dictionary<string, ushort>();
            foreach (object val in Enum.GetValues(type))
            {
                string valName = val.ToString();
                ushort opcode = (ushort)val;
                opcodes.Add(valName, opcode);
            }
            typeOpcodes.Add(type, opcodes);
        }

        void Init(Dictionary<string, ushort> opcodes, string getFormatterHelperName, IFormatterResolver resolver)
        {
            // Finds the helper type by name in the resolver's assembly and reads its non-public
            // static formatterMap field. If the type or field is not found, this line throws, and
            // construction fails.
            Dictionary<Type, object> formatterMap = (Dictionary<Type, object>)resolver.GetType().Assembly.GetType(getFormatterHelperName).GetField("formatterMap", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (var type in formatterMap.Keys)
            {
                ushort opcode;
                // Matching uses Type.Name, which has no namespace, so a class named after a
                // SerializeType member is registered under that member's value. IsSubclassOf is
                // false for GSerializable itself, so the base type never gets a slot.
                if (type.IsSubclassOf(typeof(GFrameCore.GSerializable)) && opcodes.TryGetValue(type.Name, out opcode))
                {
                    // Builds Serializer<type> through reflection and passes the resolver to its
                    // constructor.
                    ISerializer serial = (ISerializer)Activator.CreateInstance(typeof(Serializer<>).MakeGenericType(type), resolver);
                    mySerializers[opcode] = serial;
                }
            }
        }

        /// <summary>
        /// Writes the opcode as a little-endian header, then delegates the payload. For example,
        /// opcode 0x0102 becomes the bytes 0x02 then 0x01. A null obj uses opcode 0. For an opcode
        /// with no serializer, the two header bytes are still written but 0 is returned, so the
        /// caller does not count them.
        /// </summary>
        public int Serialize(ref byte[] bytes, int offset, GFrameCore.GSerializable obj, IFormatterResolver solver)
        {
            ushort opCode = obj == null ? OPCODE_NULL : obj.GetOpCode();
            MessagePackBinary.EnsureCapacity(ref bytes, offset, sizeof(ushort));
            bytes[offset] = (byte)(opCode & 0X00FF);
            bytes[offset + 1] = (byte)(opCode >> 8);
            ISerializer serializer = mySerializers[opCode];
            if (serializer != null)
            {
                return serializer.Serialize(ref bytes, offset, obj, solver);
            }
            return 0;
        }

        public GFrameCore.GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize)
        {
            // Rebuilds the little-endian opcode from the two header bytes. For example, 0x02
            // followed by 0x01 gives 0x0102.
            ushort opCode = (ushort)(bytes[offset] | (bytes[offset + 1] << 8));
            ISerializer serializer = mySerializers[opCode];
            if (serializer != null)
            {
                return serializer.Deserialize(bytes, offset, solver, out readSize);
            }
            else
            {
                // An unregistered opcode consumes nothing and yields null, which callers cannot
                // tell apart from an encoded null except through readSize (0 here, 2 for opcode
                // 0).
                readSize = 0;
                return null;
            }
        }
    }
}
