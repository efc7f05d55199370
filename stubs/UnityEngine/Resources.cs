// Stand-in for UnityEngine's asset loading and cloning: Resources.Load (TextAssets from disk, blank placeholder prefabs), TextAsset, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static string myRoot;
        static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder; by default 002_Assets/src/Assets/Resources found upward from the working or the program's directory.</summary>
        public static string RootFolder
        {
            get
            {
                if (myRoot == null)
                {
                    myRoot = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
                }
                return myRoot;
            }
            set => myRoot = value;
        }

        static string FindRoot(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "002_Assets", "src", "Assets", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>
        /// Only TextAsset and GameObject load here, and any other type gives null. A GameObject
        /// path always gives a blank placeholder named after its last segment, even where Unity
        /// would find no asset and return null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!Loaded.TryGetValue(key, out Object asset))
            {
                if (typeof(T) == typeof(TextAsset))
                {
                    asset = LoadText(path);
                }
                else if (typeof(T) == typeof(GameObject))
                {
                    asset = Prefabs.Placeholder(path.Substring(path.LastIndexOf('/') + 1));
                }
                Loaded[key] = asset;
            }
            return asset as T;
        }

        static TextAsset LoadText(string path)
        {
            string full = Path.Combine(RootFolder ?? ".", path);
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string found = Directory.GetFiles(dir, file + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
            if (found == null)
            {
                return null;
            }
            return new TextAsset(File.ReadAllBytes(found)) { name = file };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] myBytes;

        internal TextAsset(byte[] bytes)
        {
            myBytes = bytes;
        }

        public byte[] bytes => myBytes;
        public string text => new UTF8Encoding(false).GetString(myBytes).TrimStart('\uFEFF');
    }

    // Blank prefabs, and the copy that Instantiate makes.
    static class Prefabs
    {
        internal static readonly GameObject AssetRoot = new GameObject("Assets") { myActiveSelf = false, myDontDestroy = true };
        static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        internal static GameObject Placeholder(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(AssetRoot.transform, false);
            if (!Types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(Object).Assembly.GetName().Name))
                    .SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.IsGenericType);
                Types[name] = type;
            }
            if (type != null)
            {
                Fill(go.AddComponent(type), new List<Type>());
            }
            return go;
        }

        // Unity's serialized fields: public or [SerializeField] (all fields of the stand-ins), not static, readonly or [NonSerialized], of a type Unity writes.
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Writable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Writable(Type t) => t.IsValueType || t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
            || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
            || t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        // Fills each empty inspector reference with a blank child carrying a component of the field's type.
        static void Fill(Component owner, List<Type> chain)
        {
            chain.Add(owner.GetType());
            foreach (FieldInfo f in Serialized(owner.GetType()).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
            {
                Type ft = f.FieldType;
                if (f.GetValue(owner) != null)
                {
                    continue;
                }
                if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(owner, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                    continue;
                }
                if (ft != typeof(GameObject) && (!ft.IsSubclassOf(typeof(Component)) || ft.IsAbstract || chain.Contains(ft)))
                {
                    continue;
                }
                GameObject child = new GameObject(f.Name);
                child.transform.SetParent(owner.transform, false);
                if (ft == typeof(GameObject))
                {
                    f.SetValue(owner, child);
                }
                else if (typeof(Transform).IsAssignableFrom(ft))
                {
                    f.SetValue(owner, child.transform);
                }
                else
                {
                    Component c = child.AddComponent(ft);
                    f.SetValue(owner, c);
                    Fill(c, chain);
                }
            }
            chain.RemoveAt(chain.Count - 1);
        }

        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays, Vector3? position = null, Quaternion? rotation = null) where T : Object
        {
            GameObject source = (original as Component)?.gameObject ?? original as GameObject;
            if (source == null)
            {
                // An object outside any GameObject is copied field by field, so the copy shares
                // the arrays, lists and class instances of the source object. Unity's Instantiate
                // copies such an object through serialization, so the copy gets its own serialized
                // collections.
                T copy = (T)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Copy(source, map);
            root.name = source.name + "(Clone)";
            root.myActiveSelf = false;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo f in Serialized(pair.Key.GetType()))
                {
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            root.transform.SetParent(parent, worldPositionStays);
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            root.SetActive(source.myActiveSelf);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { layer = source.layer, myActiveSelf = source.myActiveSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.myComponents.Skip(1).Where(c => !c.myDestroyed))
            {
                map[c] = go.AddRaw(c.GetType());
            }
            foreach (Transform child in source.transform.myChildren)
            {
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (value is ValueType && value.GetType().Assembly != typeof(object).Assembly && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                // a serialized struct (a boxed copy here): its references too
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(value, Remap(f.GetValue(value), map));
                }
            }
            // A serializable class instance is not a struct, so it comes back as the same
            // reference and the clone shares it with its source, while Unity's Instantiate writes
            // such fields inline and gives the clone its own copy.
            return value;
        }
    }
}
