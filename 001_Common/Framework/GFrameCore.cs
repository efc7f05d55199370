/*
 * Sets up polymorphic MessagePack serialization. Creating a NetMessageSerializer from an
 * IRootSerializer builds a CompositeResolver from the root's formatters and resolvers, and makes
 * that serializer the static Current. BaseSerializable and GSerializable.Clone both go through
 * Current, so a serializer must be created before either is used. A base-typed field that reaches
 * BaseSerializable keeps its concrete subclass.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace GFrameCore
{
    /// <summary>固定一个类在线上的操作码（SerializeType 的值）</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public class ExplicitOpcodeAttribute : Attribute
    {
        public ushort Opcode { get; }

        public ExplicitOpcodeAttribute(ushort opcode)
        {
            Opcode = opcode;
        }
    }

    /// <summary>多态基类，不单独上线，没有操作码</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class NoOpcodeAttribute : Attribute
    {
    }

    /// <summary>标记操作码表（名字 → ushort）</summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class OpCodeAttribute : Attribute
    {
    }

    /// <summary>一切可序列化对象的根</summary>
    public abstract class GSerializable
    {
        public virtual ushort GetOpCode()
        {
            return 0;
        }

        /// <summary>深拷贝：经根序列化器写出再读回</summary>
        public GSerializable Clone()
        {
            // Throws NullReferenceException while Current is null. Members the formatters do not
            // write come back at their defaults.
            return NetMessageSerializer.Current.Clone(this);
        }
    }

    /// <summary>多态序列化：先写 2 字节操作码，再写对象本体</summary>
    public interface IRootSerializer
    {
        IFormatterResolver[] GetResolvers();
        IMessagePackFormatter[] GetFormatters();
        int Serialize(ref byte[] bytes, int offset, GSerializable obj, IFormatterResolver solver);
        GSerializable Deserialize(byte[] bytes, int offset, IFormatterResolver solver, out int readSize);
    }

    /// <summary>声明为基类的字段经根序列化器走，以保留子类类型</summary>
    public class BaseSerializable<T> : IMessagePackFormatter<T> where T : GSerializable
    {
        public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
        {
            return NetMessageSerializer.Current.Root.Serialize(ref bytes, offset, value, formatterResolver);
        }

        public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
        {
            // `as T` gives null when the root decodes an object of another type, so such data ends
            // up as a null field instead of throwing here.
            return NetMessageSerializer.Current.Root.Deserialize(bytes, offset, formatterResolver, out readSize) as T;
        }
    }

    public class NetMessageSerializer
    {
        /// <summary>最近一次建立的序列化器，BaseSerializable 与 Clone 用它</summary>
        public static NetMessageSerializer Current { get; private set; }

        public IRootSerializer Root { get; }
        public IFormatterResolver Resolver { get; }

        public NetMessageSerializer(IRootSerializer root)
        {
            Root = root;
            // Formatters from the root are checked before any resolver, so they take precedence
            // for the same type.
            Resolver = new CompositeResolver(root.GetFormatters(), root.GetResolvers());
            Current = this;
        }

        public ArraySegment<byte> Serialize(GSerializable obj)
        {
            // 256 bytes is only a starting size: the root gets the array by ref and may swap in a
            // larger one. The segment covers just the bytes written.
            byte[] bytes = new byte[256];
            int size = Root.Serialize(ref bytes, 0, obj, Resolver);
            return new ArraySegment<byte>(bytes, 0, size);
        }

        public GSerializable Deserialize(ArraySegment<byte> data)
        {
            return Root.Deserialize(data.Array, data.Offset, Resolver, out _);
        }

        public GSerializable Clone(GSerializable obj)
        {
            return Deserialize(Serialize(obj));
        }

        /// <summary>先找基类格式器，再按顺序问各解析器</summary>
        class CompositeResolver : IFormatterResolver
        {
            readonly IMessagePackFormatter[] myFormatters;
            readonly IFormatterResolver[] myResolvers;
            /// <summary>
            /// Holds the formatter for each type, including null when none was found, so a type's
            /// resolvers are asked only once.
            /// </summary>
            readonly Dictionary<Type, object> myCache = new Dictionary<Type, object>();

            public CompositeResolver(IMessagePackFormatter[] formatters, IFormatterResolver[] resolvers)
            {
                myFormatters = formatters;
                myResolvers = resolvers;
            }

            public IMessagePackFormatter<T> GetFormatter<T>()
            {
                lock (myCache)
                {
                    if (!myCache.TryGetValue(typeof(T), out object formatter))
                    {
                        // IMessagePackFormatter<T> is invariant, so only a formatter for exactly T
                        // matches, and the first one in array order wins.
                        formatter = Array.Find(myFormatters, f => f is IMessagePackFormatter<T>);
                        for (int i = 0; formatter == null && i < myResolvers.Length; i++)
                        {
                            formatter = myResolvers[i].GetFormatter<T>();
                        }
                        myCache.Add(typeof(T), formatter);
                    }
                    return (IMessagePackFormatter<T>)formatter;
                }
            }
        }
    }
}
