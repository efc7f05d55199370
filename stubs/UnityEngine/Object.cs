// Stand-in for UnityEngine's object model: Object (destroyed equals null), GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool myDestroyed;
        [NonSerialized] string myName;

        public virtual string name
        {
            get => myName;
            set => myName = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.myDestroyed;
            bool bNull = (object)b == null || b.myDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && myDestroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives just the name; Unity's ToString adds the type in parentheses, as "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);
        /// <summary>
        /// Marks the root of the target's hierarchy whatever the target is, while Unity applies
        /// DontDestroyOnLoad only to root objects and logs a warning for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.myDontDestroy = true;

        public static T Instantiate<T>(T original) where T : Object => Prefabs.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Prefabs.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Prefabs.Clone(original, parent, worldPositionStays);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Prefabs.Clone(original, null, false, position, rotation);
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> myComponents = new List<Component>();
        [NonSerialized] internal bool myActiveSelf = true;
        [NonSerialized] internal bool myDontDestroy;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform as its first component and its transform,
            // whereas Unity gives a plain GameObject a Transform and keeps RectTransform for UI
            // objects.
            myComponents.Add(new RectTransform { myGameObject = this });
            PlayerLoop.Objects.Add(this);
        }

        public Transform transform => (Transform)myComponents[0];
        public GameObject gameObject => this;
        public bool activeSelf => myActiveSelf;
        public bool activeInHierarchy => myActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (myActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            myActiveSelf = value;
            if (was != activeInHierarchy)
            {
                PlayerLoop.Activate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.myType) == null)
                {
                    AddComponent(require.myType);
                }
            }
            Component c = AddRaw(type);
            if (activeInHierarchy && c is MonoBehaviour mb)
            {
                PlayerLoop.Wake(mb);
            }
            return c;
        }

        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.myGameObject = this;
            myComponents.Add(c);
            return c;
        }

        internal Component GetComponent(Type type) => myComponents.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.myDestroyed);
        public T GetComponent<T>() => (T)(object)myComponents.FirstOrDefault(c => c is T && !c.myDestroyed);
        public T[] GetComponents<T>() => myComponents.Where(c => c is T && !c.myDestroyed).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.myChildren.ToArray())
            {
                Collect(child, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, new[] { value }, options);

        void Send(string methodName, object[] args, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                received |= PlayerLoop.Call(mb, methodName, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver on {name}");
            }
        }

        /// <summary>
        /// Compares the whole name only, among active objects; Unity's Find also reads a name
        /// containing '/' as a path down the hierarchy, which here matches only an object whose own
        /// name holds those slashes.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.myDestroyed);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject myGameObject;

        public GameObject gameObject => myGameObject;
        public Transform transform => myGameObject.transform;

        public override string name
        {
            get => myGameObject.name;
            set => myGameObject.name = value;
        }

        public T GetComponent<T>() => myGameObject.GetComponent<T>();
        public T[] GetComponents<T>() => myGameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => myGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => myGameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => myGameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => myGameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => myGameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool myEnabled = true;

        public bool enabled
        {
            get => myEnabled;
            set
            {
                if (myEnabled == value)
                {
                    return;
                }
                myEnabled = value;
                if (this is MonoBehaviour mb && mb.myAwoken && !myDestroyed && gameObject.activeInHierarchy)
                {
                    PlayerLoop.Call(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => myEnabled && myGameObject != null && myGameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool myAwoken;
        [NonSerialized] internal bool myStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.myDone = true;
            }
        }

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeAfter(methodName, time));

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            PlayerLoop.Call(this, methodName);
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type myType;

        public RequireComponent(Type requiredComponent)
        {
            myType = requiredComponent;
        }
    }
}
