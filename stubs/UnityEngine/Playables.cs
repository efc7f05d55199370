// Stand-in for UnityEngine.Playables, UnityEngine.Animations and UnityEngine.Timeline: a playable graph of nodes with inputs, weights and time; nothing is animated.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Playables
{
    /// <summary>
    /// Only Manual exists in this stub, so its value is 0; Unity's enum also has DSPClock, GameTime
    /// and UnscaledGameTime, and there Manual is 3.
    /// </summary>
    public enum DirectorUpdateMode
    {
        Manual,
    }

    public struct FrameData
    {
        public float deltaTime { get; internal set; }
    }

    public interface IExposedPropertyTable
    {
    }

    public struct ExposedReference<T> where T : Object
    {
        /// <summary>
        /// This stub always gives null, where Unity looks the reference up in the resolver table.
        /// </summary>
        public T Resolve(IExposedPropertyTable resolver) => null;
    }

    // One node of a graph.
    public sealed class PlayableHandle
    {
        internal readonly List<PlayableHandle> myGraph;
        internal readonly List<PlayableHandle> myInputs = new List<PlayableHandle>();
        internal readonly List<float> myWeights = new List<float>();
        internal PlayableBehaviour myBehaviour;
        internal AnimationClip myClip;
        internal double myTime;
        internal double mySpeed = 1;

        internal PlayableHandle(PlayableGraph graph, int inputCount)
        {
            myGraph = graph.myNodes;
            myGraph.Add(this);
            SetInputCount(inputCount);
        }

        internal void SetInputCount(int count)
        {
            while (myInputs.Count < count)
            {
                myInputs.Add(null);
                myWeights.Add(0);
            }
            myInputs.RemoveRange(count, myInputs.Count - count);
            myWeights.RemoveRange(count, myWeights.Count - count);
        }
    }

    public interface IPlayable
    {
        PlayableHandle GetHandle();
    }

    public interface IPlayableOutput
    {
    }

    public struct Playable : IPlayable
    {
        readonly PlayableHandle myHandle;

        internal Playable(PlayableHandle handle)
        {
            myHandle = handle;
        }

        public PlayableHandle GetHandle() => myHandle;
    }

    public struct PlayableGraph
    {
        internal List<PlayableHandle> myNodes;

        public static PlayableGraph Create() => new PlayableGraph { myNodes = new List<PlayableHandle>() };

        public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort) where U : struct, IPlayable where V : struct, IPlayable
        {
            destination.ConnectInput(destinationInputPort, source, sourceOutputPort);
            return true;
        }

        public IExposedPropertyTable GetResolver() => null;
        public void SetTimeUpdateMode(DirectorUpdateMode value)
        {
        }

        /// <summary>
        /// Play does nothing in this stub, unlike Unity, where it starts the graph advancing every
        /// frame; here node time moves only when Evaluate is called.
        /// </summary>
        public void Play()
        {
        }

        public void Destroy() => myNodes.Clear();

        public void DestroySubgraph(Playable playable)
        {
            foreach (PlayableHandle input in playable.GetHandle().myInputs)
            {
                if (input != null)
                {
                    DestroySubgraph(new Playable(input));
                }
            }
            playable.Destroy();
        }

        // Advances every node's time and runs the script behaviours' frame callbacks.
        public void Evaluate(float deltaTime)
        {
            FrameData info = new FrameData { deltaTime = deltaTime };
            // Every node advances in creation order, whether or not it feeds an output, and
            // ProcessFrame always gets null player data; Unity walks the graph from its outputs
            // and passes the output's user data.
            foreach (PlayableHandle node in myNodes.ToArray())
            {
                node.myTime += deltaTime * node.mySpeed;
                node.myBehaviour?.PrepareFrame(new Playable(node), info);
                node.myBehaviour?.ProcessFrame(new Playable(node), info, null);
            }
        }
    }

    public static class PlayableExtensions
    {
        public static int GetInputCount<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().myInputs.Count;
        public static void SetInputCount<U>(this U playable, int value) where U : struct, IPlayable => playable.GetHandle().SetInputCount(value);
        public static Playable GetInput<U>(this U playable, int inputPort) where U : struct, IPlayable => new Playable(playable.GetHandle().myInputs[inputPort]);
        public static float GetInputWeight<U>(this U playable, int inputIndex) where U : struct, IPlayable => playable.GetHandle().myWeights[inputIndex];
        public static void SetInputWeight<U>(this U playable, int inputIndex, float weight) where U : struct, IPlayable => playable.GetHandle().myWeights[inputIndex] = weight;
        public static double GetTime<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().myTime;
        public static void SetTime<U>(this U playable, double value) where U : struct, IPlayable => playable.GetHandle().myTime = value;
        public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable => playable.GetHandle().mySpeed = value;
        public static double GetDuration<U>(this U playable) where U : struct, IPlayable => playable.GetHandle().myClip?.length ?? double.MaxValue;
        /// <summary>
        /// Only a non-null handle is checked, so a node taken out by Destroy still counts as valid,
        /// while Unity reports false after Destroy.
        /// </summary>
        public static bool IsValid<U>(this U playable) where U : struct, IPlayable => playable.GetHandle() != null;
        public static void Destroy<U>(this U playable) where U : struct, IPlayable => playable.GetHandle()?.myGraph.Remove(playable.GetHandle());

        public static void ConnectInput<U, V>(this U playable, int inputIndex, V sourcePlayable, int sourceOutputIndex, float weight = 0) where U : struct, IPlayable where V : struct, IPlayable
        {
            PlayableHandle handle = playable.GetHandle();
            handle.SetInputCount(Math.Max(handle.myInputs.Count, inputIndex + 1));
            handle.myInputs[inputIndex] = sourcePlayable.GetHandle();
            handle.myWeights[inputIndex] = weight;
        }

        public static int AddInput<U, V>(this U playable, V sourcePlayable, int sourceOutputIndex, float weight = 0) where U : struct, IPlayable where V : struct, IPlayable
        {
            int index = playable.GetInputCount();
            playable.ConnectInput(index, sourcePlayable, sourceOutputIndex, weight);
            return index;
        }

        public static void DisconnectInput<U>(this U playable, int inputPort) where U : struct, IPlayable => playable.GetHandle().myInputs[inputPort] = null;
    }

    public static class PlayableOutputExtensions
    {
        /// <summary>
        /// The output is never bound in this stub, unlike Unity, where this sets the playable that
        /// drives the output.
        /// </summary>
        public static void SetSourcePlayable<U, V>(this U output, V value) where U : struct, IPlayableOutput where V : struct, IPlayable
        {
        }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
        }

        internal PlayableBehaviour Clone() => (PlayableBehaviour)MemberwiseClone();
    }

    public struct ScriptPlayable<T> : IPlayable where T : PlayableBehaviour, new()
    {
        readonly PlayableHandle myHandle;

        ScriptPlayable(PlayableHandle handle)
        {
            myHandle = handle;
        }

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => new ScriptPlayable<T>(new PlayableHandle(graph, inputCount) { myBehaviour = new T() });
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => new ScriptPlayable<T>(new PlayableHandle(graph, inputCount) { myBehaviour = template.Clone() });

        public PlayableHandle GetHandle() => myHandle;
        public T GetBehaviour() => (T)myHandle.myBehaviour;

        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable(playable.myHandle);
        public static explicit operator ScriptPlayable<T>(Playable playable) => new ScriptPlayable<T>(playable.GetHandle());
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Animations
{
    public struct AnimationMixerPlayable : IPlayable
    {
        readonly PlayableHandle myHandle;

        AnimationMixerPlayable(PlayableHandle handle)
        {
            myHandle = handle;
        }

        public static AnimationMixerPlayable Create(PlayableGraph graph, int inputCount = 0) => new AnimationMixerPlayable(new PlayableHandle(graph, inputCount));
        public PlayableHandle GetHandle() => myHandle;
        public static implicit operator Playable(AnimationMixerPlayable playable) => new Playable(playable.myHandle);
    }

    public struct AnimationClipPlayable : IPlayable
    {
        readonly PlayableHandle myHandle;

        AnimationClipPlayable(PlayableHandle handle)
        {
            myHandle = handle;
        }

        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip) => new AnimationClipPlayable(new PlayableHandle(graph, 0) { myClip = clip });
        public PlayableHandle GetHandle() => myHandle;
        public AnimationClip GetAnimationClip() => myHandle.myClip;
        public static explicit operator AnimationClipPlayable(Playable playable) => new AnimationClipPlayable(playable.GetHandle());
    }

    public struct AnimatorControllerPlayable : IPlayable
    {
        readonly PlayableHandle myHandle;

        AnimatorControllerPlayable(PlayableHandle handle)
        {
            myHandle = handle;
        }

        /// <summary>
        /// The controller is dropped in this stub, unlike Unity, where the playable plays it.
        /// </summary>
        public static AnimatorControllerPlayable Create(PlayableGraph graph, RuntimeAnimatorController controller) => new AnimatorControllerPlayable(new PlayableHandle(graph, 0));
        public PlayableHandle GetHandle() => myHandle;
    }

    public struct AnimationPlayableOutput : IPlayableOutput
    {
        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target) => new AnimationPlayableOutput();
    }
}

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => CreateTrackMixer(graph, owner, 0);
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => new Playable(new PlayableHandle(graph, inputCount));
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type)
        {
        }
    }
}
