/*
 * Serialization and collection helpers. SerializeUtils turns MySerializable objects into
 * standalone byte arrays and back through NetMessageRegister, and reads an object's type code as a
 * ushort. Utils creates inner collections on first use of a key, and converts between a dictionary
 * and parallel key/value lists, skipping null values so the lists stay aligned.
 */
using System.Collections.Generic;
using CatLib;

namespace Common
{
    public class SerializeUtils
    {
        /// <summary>
        /// A null object yields 0 (None). An object whose type reports None logs an error but still
        /// returns 0, so callers cannot tell the two cases apart from the result.
        /// </summary>
        public static ushort GetSerializeType(MySerializable obj)
        {
            if (obj == null)
            {
                return (ushort) SerializeType.None;
            }
            if ((ushort) obj.GetSerializeType() == (ushort) SerializeType.None)
            {
                LogUtils.Error($"序列化对象类型{obj.GetType()}未定义");
            }

            return (ushort) obj.GetSerializeType();
        }
        
        public static byte[] SerializeSafe(MySerializable obj)
        {
            var buffer = GodNetClient.NetMessageRegister.Instance.Serialize(0, obj);
            // The register returns an ArraySegment, so only Count bytes starting at Offset are
            // copied into a new array of exactly that length.
            var data = new byte[buffer.Count];
            System.Array.Copy(buffer.Array, buffer.Offset, data, 0, data.Length);
            return data;
        }

        public static MySerializable DeserializeSafe(byte[] buffer)
        {
            var arraySeg = new System.ArraySegment<byte>(buffer);
            // The 'as' cast yields null when the decoded object is not a MySerializable.
            return GodNetClient.NetMessageRegister.Instance.Deserialize(0, arraySeg) as MySerializable;
        }

        
    }

    public class Utils
    {
        public static void AddToDictList<T1, T2>(Dictionary<T1, List<T2>> dict, T1 key, T2 value)
        {
            // The list is created and stored on the first value for a key, and later calls append
            // to it.
            if (!dict.TryGetValue(key, out var valueList))
            {
                valueList = new List<T2>();
                dict.Add(key, valueList);
            }
            valueList.Add(value);
        }

        public static void AddToDictDict<T1, T2, T3>(Dictionary<T1, Dictionary<T2, T3>> dict, T1 key1, T2 key2, T3 value)
        {
            if (!dict.TryGetValue(key1, out var valueDict))
            {
                valueDict = new Dictionary<T2, T3>();
                dict.Add(key1, valueDict);
            }
            // Dictionary.Add throws if key2 is already present under key1.
            valueDict.Add(key2, value);
        }

        /// <summary>
        /// Returns default when either key is missing, for example null for reference types or 0
        /// for int.
        /// </summary>
        public static T3 GetFromDictDict<T1, T2, T3>(Dictionary<T1, Dictionary<T2, T3>> dict, T1 key1, T2 key2)
        {
            if (!dict.TryGetValue(key1, out var valueDict))
            {
                return default;
            }

            valueDict.TryGetValue(key2, out var value);
            return value;
        }

        public static void FillMapByList<T1, T2>(List<T1> keyList, List<T2> valueList, ref Dictionary<T1, T2> map)
        {
            if (map == null)
            {
                map = new Dictionary<T1, T2>();
            }
            else
            {
                map.Clear();
            }

            // Walks keyList by index, so valueList needs at least as many entries; pairs with a
            // null value are left out of the map.
            for (var i = 0; i < keyList.Count; ++i)
            {
                if (valueList[i] != null)
                {
                    map[keyList[i]] = valueList[i];
                }
            }
        }

        /// <summary>
        /// Lists that are not null are cleared and reused; otherwise new ones are assigned through
        /// ref. Order follows the dictionary's enumeration.
        /// </summary>
        public static void FillListByMap<T1,T2>(Dictionary<T1,T2> map, ref List<T1> keyList, ref List<T2> valueList)
        {
            if (keyList == null)
            {
                keyList = new List<T1>();
            }
            else
            {
                keyList.Clear();
            }

            if (valueList == null)
            {
                valueList = new List<T2>();
            }
            else
            {
                valueList.Clear();
            }


            foreach (var key in map.Keys)
            {
                if (map[key] != null)
                {
                    keyList.Add(key);
                    valueList.Add(map[key]);
                }
            }
        }

        public static void FillListByMapSort<T1,T2>(Dictionary<T1,T2> map, List<T1> keyList, List<T2> valueList)
        {
            var keyArr = new T1[map.Keys.Count];
            map.Keys.CopyTo(keyArr, 0);
            // Array.Sort uses T1's default comparer, so keys must be comparable. Example:
            // {3:"c",1:null,2:"b"} sorts to [1,2,3], skips 1, and leaves keys [2,3] and values
            // ["b","c"].
            System.Array.Sort(keyArr);
            
            keyList.Clear();
            valueList.Clear();
            
            keyList.Capacity = keyArr.Length;
            valueList.Capacity = keyArr.Length;
            
            foreach (var key in keyArr)
            {
                if (map[key] != null)
                {
                    keyList.Add(key);
                    valueList.Add(map[key]);
                }
            }
        }
    }

}
