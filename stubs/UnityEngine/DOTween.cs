// Stand-in for DOTween (DG.Tweening, not served on NuGet): the tweens and sequences that the project uses, advanced by the player loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuad,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        internal object myTarget;
        internal Ease myEase = Ease.OutQuad;
        internal int myLoops = 1;
        internal LoopType myLoopType;
        internal TweenCallback myOnUpdate;
        internal TweenCallback myOnComplete;
        internal bool mySequenced;
        internal bool myKilled;
        internal bool myComplete;

        // Consumes deltaTime; true once finished, with the unused time left in deltaTime.
        internal abstract bool Advance(ref float deltaTime);

        internal virtual void Complete()
        {
            if (myComplete || myKilled)
            {
                return;
            }
            myComplete = true;
            myOnComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<object> mySteps = new List<object>();
        int myIndex;
        float myWaited;

        /// <summary>
        /// This Advance never reads myLoops or myEase, so SetLoops and SetEase have no effect on a
        /// Sequence here. DOTween loops and eases whole sequences.
        /// </summary>
        internal override bool Advance(ref float deltaTime)
        {
            while (myIndex < mySteps.Count && !myKilled)
            {
                object step = mySteps[myIndex];
                if (step is TweenCallback callback)
                {
                    myIndex++;
                    callback();
                    continue;
                }
                if (step is float interval)
                {
                    myWaited += deltaTime;
                    if (myWaited < interval)
                    {
                        deltaTime = 0;
                        return false;
                    }
                    deltaTime = myWaited - interval;
                    myWaited = 0;
                    myIndex++;
                    continue;
                }
                if (!((Tween)step).Advance(ref deltaTime))
                {
                    return false;
                }
                myIndex++;
            }
            // In this stub a Sequence's OnUpdate fires only once, when the sequence completes.
            // DOTween calls it on every update of the sequence.
            myOnUpdate?.Invoke();
            Complete();
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> Tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Add(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));

        internal static T Add<T>(T tween) where T : Tween
        {
            Tweens.Add(tween);
            return tween;
        }

        internal static void Kill(object target, bool complete)
        {
            foreach (Tween tween in Tweens.ToArray())
            {
                if (tween.myTarget == target && !tween.myKilled)
                {
                    if (complete)
                    {
                        tween.Complete();
                    }
                    tween.myKilled = true;
                }
            }
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in Tweens.ToArray())
            {
                float dt = deltaTime;
                if (!tween.myKilled && !tween.mySequenced && tween.Advance(ref dt))
                {
                    tween.myKilled = true;
                }
            }
            Tweens.RemoveAll(t => t.myKilled || t.mySequenced);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.myEase = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.myLoops = loops;
            t.myLoopType = loopType;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.myOnUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.myOnComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            t.mySequenced = true;
            s.mySteps.Add(t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.mySteps.Add(callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.mySteps.Add(interval);
            return s;
        }

        public static TweenerCore<T1, T2, TPlugOptions> From<T1, T2, TPlugOptions>(this TweenerCore<T1, T2, TPlugOptions> t, T2 fromValue, bool setImmediately = true) where TPlugOptions : struct
        {
            t.myStart = fromValue;
            t.myStarted = true;
            if (setImmediately)
            {
                t.mySetter(t.myLerp(fromValue, t.myEnd, 0));
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween => t;
        public static void Complete(this Tween t) => t.Complete();
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            DOTween.Kill(target, complete);
            // Always returns 0 here, while DOTween's DOKill returns the number of tweens it
            // killed.
            return 0;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            DOTween.Add(new TweenerCore<Color, Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped) { myTarget = target });
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> myGetter;
        internal readonly DOSetter<T1> mySetter;
        internal readonly Func<T2, T2, float, T1> myLerp;
        internal readonly T2 myEnd;
        readonly float myDuration;
        internal T2 myStart;
        internal bool myStarted;
        float myElapsed;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T2, T2, float, T1> lerp)
        {
            myGetter = getter;
            mySetter = setter;
            myEnd = endValue;
            myDuration = duration;
            myLerp = lerp;
        }

        internal override bool Advance(ref float deltaTime)
        {
            if (myComplete || myKilled)
            {
                return true;
            }
            if (!myStarted)
            {
                myStarted = true;
                myStart = (T2)(object)myGetter();
            }
            myElapsed += deltaTime;
            float total = myLoops < 0 ? float.PositiveInfinity : myDuration * myLoops;
            bool done = myElapsed >= total;
            int loop = done ? myLoops - 1 : myDuration > 0 ? (int)(myElapsed / myDuration) : 0;
            float t = done || myDuration <= 0 ? 1 : (myElapsed - loop * myDuration) / myDuration;
            mySetter(myLerp(myStart, myEnd, Eased(myLoopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t)));
            myOnUpdate?.Invoke();
            if (done)
            {
                deltaTime = myElapsed - total;
                Complete();
            }
            else
            {
                deltaTime = 0;
            }
            return myComplete || myKilled;
        }

        float Eased(float t)
        {
            switch (myEase)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }

        internal override void Complete()
        {
            if (!myComplete && !myKilled)
            {
                mySetter(myLerp(myStarted ? myStart : (T2)(object)myGetter(), myEnd, 1));
            }
            base.Complete();
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }

    public struct ColorOptions
    {
    }
}
