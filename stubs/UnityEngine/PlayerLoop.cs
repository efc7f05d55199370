// Stand-in for Unity's player loop: the frame tick that runs the script messages, coroutines, tweens and deferred destroys; Time; coroutine yields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<Object> PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int Frame;

        /// <summary>Runs one frame: scene load, Start, Update, coroutines, tweens, LateUpdate, end-of-frame coroutines, destroys.</summary>
        public static void Tick(float deltaTime)
        {
            Application.isPlaying = true;
            Frame++;
            Time.Advance(deltaTime);
            SceneManager.LoadPending();
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (!mb.myStarted && mb.isActiveAndEnabled && !mb.myDestroyed)
                {
                    mb.myStarted = true;
                    Call(mb, "Start");
                }
            }
            // No FixedUpdate step runs in this stub, while Unity runs its fixed steps before
            // Update.
            Send("Update");
            RunCoroutines(false);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Send("LateUpdate");
            RunCoroutines(true);
            FlushDestroyed();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.myStarted && mb.isActiveAndEnabled && !mb.myDestroyed)
                {
                    Call(mb, message);
                }
            }
        }

        // Calls the script method of that name, with the argument when given one and the method takes it.
        internal static bool Call(MonoBehaviour mb, string name, object[] args = null)
        {
            MethodInfo method = Find(mb.GetType(), name, args == null ? 0 : 1) ?? (args == null ? null : Find(mb.GetType(), name, 0));
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (!Methods.TryGetValue((type, name + parameters), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                Methods[(type, name + parameters)] = method;
            }
            return method;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.myAwoken = true;
            Behaviours.Add(mb);
            Call(mb, "Awake");
            if (mb.isActiveAndEnabled && !mb.myDestroyed)
            {
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.myComponents.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.myDestroyed || go.activeInHierarchy != active)
                {
                    continue;
                }
                if (active && !mb.myAwoken)
                {
                    Wake(mb);
                }
                else if (mb.myAwoken)
                {
                    if (!active)
                    {
                        StopCoroutines(mb);
                    }
                    if (mb.enabled)
                    {
                        Call(mb, active ? "OnEnable" : "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.myChildren.ToArray())
            {
                if (child.gameObject.myActiveSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !PendingDestroy.Contains(obj))
            {
                PendingDestroy.Add(obj);
            }
        }

        internal static void FlushDestroyed()
        {
            while (PendingDestroy.Count > 0)
            {
                Object obj = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                if (obj.myDestroyed)
                {
                    continue;
                }
                if (obj is GameObject go)
                {
                    bool wasActive = go.activeInHierarchy;
                    go.myActiveSelf = false;
                    if (wasActive)
                    {
                        Activate(go, false);
                    }
                    go.transform.myParent?.myChildren.Remove(go.transform);
                    Kill(go);
                }
                else if (obj is Transform)
                {
                    Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject");
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb && mb.isActiveAndEnabled && mb.myAwoken)
                    {
                        Call(mb, "OnDisable");
                    }
                    Kill(c);
                    c.gameObject.myComponents.Remove(c);
                }
                else
                {
                    obj.myDestroyed = true;
                }
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.myComponents.ToArray())
            {
                Kill(c);
            }
            go.myDestroyed = true;
            Objects.Remove(go);
            foreach (Transform child in go.transform.myChildren.ToArray())
            {
                Kill(child.gameObject);
            }
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb && mb.myAwoken)
            {
                StopCoroutines(mb);
                Call(mb, "OnDestroy");
                Behaviours.Remove(mb);
            }
            c.myDestroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { myOwner = owner, myRoutine = routine };
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in Coroutines)
            {
                co.myDone |= co.myOwner == owner;
            }
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.myRoutine.MoveNext())
                {
                    co.myDone = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.myDone = true;
                Debug.LogException(e);
                return;
            }
            object wait = co.myRoutine.Current;
            co.myWait = wait is IEnumerator nested ? StartCoroutine(co.myOwner, nested) : wait;
            co.myFrame = Frame;
            co.myResumeTime = wait is WaitForSeconds w ? Time.time + w.mySeconds : 0;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                bool ready = co.myWait is WaitForEndOfFrame ? endOfFrame
                    : co.myWait is WaitForSeconds ? !endOfFrame && Time.time >= co.myResumeTime
                    : co.myWait is Coroutine c ? c.myDone
                    : !endOfFrame && Frame > co.myFrame;
                if (ready && !co.myDone)
                {
                    Step(co);
                }
            }
            Coroutines.RemoveAll(c => c.myDone);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float unscaledDelta)
        {
            // In this stub, realtimeSinceStartup grows only by the ticked deltas, not by
            // wall-clock time as in Unity, and deltaTime is not capped by a maximum delta time as
            // Unity's is.
            realtimeSinceStartup += unscaledDelta;
            unscaledDeltaTime = unscaledDelta;
            deltaTime = unscaledDelta * timeScale;
            time += deltaTime;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour myOwner;
        internal IEnumerator myRoutine;
        internal object myWait;
        internal int myFrame;
        internal float myResumeTime;
        internal bool myDone;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mySeconds;

        public WaitForSeconds(float seconds)
        {
            mySeconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
