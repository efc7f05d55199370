// Stand-in for MessagePack's Unity package (MessagePack.Unity, not served on NuGet): the resolver
// with formatters for the Unity structs that the project's [Key] fields hold, written as float arrays.
using System;
using System.Collections.Generic;
using MessagePack.Formatters;
using UnityEngine;

namespace MessagePack.Unity
{
    public class UnityResolver : IFormatterResolver
    {
        public static readonly UnityResolver Instance = new UnityResolver();

        /// <summary>
        /// Only Vector2, Vector3 and Quaternion are served, and GetFormatter gives null for any
        /// other type; MessagePack's Unity resolver also covers further Unity structs such as
        /// Vector4, Color and Rect.
        /// </summary>
        static readonly Dictionary<Type, object> Formatters = new Dictionary<Type, object>
        {
            { typeof(Vector2), new FloatsFormatter<Vector2>(2, v => new[] { v.x, v.y }, f => new Vector2(f[0], f[1])) },
            { typeof(Vector3), new FloatsFormatter<Vector3>(3, v => new[] { v.x, v.y, v.z }, f => new Vector3(f[0], f[1], f[2])) },
            { typeof(Quaternion), new FloatsFormatter<Quaternion>(4, v => new[] { v.x, v.y, v.z, v.w }, f => new Quaternion(f[0], f[1], f[2], f[3])) },
        };

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            Formatters.TryGetValue(typeof(T), out object formatter);
            return formatter as IMessagePackFormatter<T>;
        }

        class FloatsFormatter<T> : IMessagePackFormatter<T>
        {
            readonly int myCount;
            readonly Func<T, float[]> myToFloats;
            readonly Func<float[], T> myFromFloats;

            public FloatsFormatter(int count, Func<T, float[]> toFloats, Func<float[], T> fromFloats)
            {
                myCount = count;
                myToFloats = toFloats;
                myFromFloats = fromFloats;
            }

            public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
            {
                int start = offset;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, myCount);
                foreach (float f in myToFloats(value))
                {
                    offset += MessagePackBinary.WriteSingle(ref bytes, offset, f);
                }
                return offset - start;
            }

            public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
            {
                int start = offset;
                int count = MessagePackBinary.ReadArrayHeader(bytes, offset, out readSize);
                offset += readSize;
                float[] floats = new float[myCount];
                for (int i = 0; i < count; i++)
                {
                    float f = MessagePackBinary.ReadSingle(bytes, offset, out readSize);
                    offset += readSize;
                    if (i < myCount)
                    {
                        floats[i] = f;
                    }
                }
                readSize = offset - start;
                return myFromFloats(floats);
            }
        }
    }
}
