/*
 * Configures Newtonsoft.Json once for the whole process and wraps its serialize and deserialize
 * calls. Init installs global default settings with converters for enums by name, Unity Vector2,
 * Vector3 and Quaternion as plain component objects, and string-keyed ItemParam dictionaries.
 * ToJson and FromJson then pick those settings up through JsonConvert. Calls made before Init use
 * Newtonsoft's own defaults, so enums come out as numbers and these converters aren't applied.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Writes a Vector2 as {"x":..,"y":..} and reads it back through a float dictionary. A missing
    /// x or y key throws KeyNotFoundException, and extra keys are ignored.
    /// </summary>
    public class Vector2Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector2);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var dict = serializer.Deserialize<Dictionary<string, float>>(reader);
            return new Vector2(dict["x"], dict["y"]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var vector = (Vector2)value;
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(vector.x);
            writer.WritePropertyName("y");
            writer.WriteValue(vector.y);
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Uses the same object shape as Vector2Converter with a z component added.
    /// </summary>
    public class Vector3Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector3);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var dict = serializer.Deserialize<Dictionary<string, float>>(reader);
            return new Vector3(dict["x"], dict["y"], dict["z"]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var vector = (Vector3)value;
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(vector.x);
            writer.WritePropertyName("y");
            writer.WriteValue(vector.y);
            writer.WritePropertyName("z");
            writer.WriteValue(vector.z);
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Components are written and read in x, y, z, w order, matching the Quaternion constructor's
    /// argument order.
    /// </summary>
    public class QuaternionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Quaternion);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var dict = serializer.Deserialize<Dictionary<string, float>>(reader);
            return new Quaternion(dict["x"], dict["y"], dict["z"], dict["w"]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var quaternion = (Quaternion)value;
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(quaternion.x);
            writer.WritePropertyName("y");
            writer.WriteValue(quaternion.y);
            writer.WritePropertyName("z");
            writer.WriteValue(quaternion.z);
            writer.WritePropertyName("w");
            writer.WriteValue(quaternion.w);
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Stores each ItemParam as a nested JSON string under its key, and the key doubles as the
    /// class name. Reading resolves "Common." plus the key in the executing assembly and parses the
    /// string as that type. For example, key K holding an object with A = 1 is written as
    /// {"K":"{\"A\":1}"}.
    /// </summary>
    public class ItemParamDictConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Dictionary<string, ItemParam>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var maps = serializer.Deserialize<Dictionary<string, string>>(reader);
            if (maps == null)
            {
                return null;
            }
            var dict = new Dictionary<string, ItemParam>(maps.Count);
            foreach (var kv in maps)
            {
                // A resolved type that isn't an ItemParam yields a null entry through the as cast.
                var val = JsonUtils.FromJson(kv.Value, Assembly.GetExecutingAssembly().GetType("Common." + kv.Key)) as ItemParam;
                dict.Add(kv.Key, val);
            }
            return dict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteStartObject();
            var maps = (Dictionary<string, ItemParam>)value;
            foreach (var kv in maps)
            {
                writer.WritePropertyName(kv.Key);
                // Each value goes through ToJson, so the global converters also apply inside the
                // nested string.
                writer.WriteValue(JsonUtils.ToJson(kv.Value));
            }
            writer.WriteEndObject();
        }
    }

    public class JsonUtils
    {
        /// <summary>
        /// Every later JsonConvert call in the process, not just the ones made here, receives this
        /// one settings instance.
        /// </summary>
        public static void Init()
        {
            var setting = new JsonSerializerSettings();
            setting.Converters.Add(new StringEnumConverter());
            setting.Converters.Add(new Vector2Converter());
            setting.Converters.Add(new Vector3Converter());
            setting.Converters.Add(new QuaternionConverter());
            setting.Converters.Add(new ItemParamDictConverter());
            JsonConvert.DefaultSettings = () => setting;
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
