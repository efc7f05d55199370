// Stand-in for UnityEngine's animation and audio (Animator, AnimationClip, AnimationCurve, AudioSource): plain holders; nothing plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Motion : Object
    {
    }

    public class AnimationClip : Motion
    {
        public float length { get; set; } = 1;
        public bool isLooping { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> myParameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Play does nothing here, whereas Unity's Animator.Play switches the animator to the named
        /// state.
        /// </summary>
        public void Play(string stateName)
        {
        }

        public void Update(float deltaTime)
        {
        }

        public void SetBool(string name, bool value) => myParameters[name] = value;
        public void SetFloat(string name, float value) => myParameters[name] = value;
        public void SetInteger(string name, int value) => myParameters[name] = value;
        /// <summary>
        /// This stub stores the trigger as a true value that nothing ever clears, while Unity
        /// resets a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => myParameters[name] = true;
        public bool GetBool(string name) => myParameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => myParameters.TryGetValue(name, out object v) ? (float)v : 0;
        public int GetInteger(string name) => myParameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    // Keys with flat tangents, as Keyframe(time, value) makes them: a smooth step between each pair.
    public class AnimationCurve
    {
        readonly Keyframe[] myKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            myKeys = keys;
        }

        public float Evaluate(float time)
        {
            if (myKeys.Length == 0)
            {
                return 0;
            }
            if (time <= myKeys[0].time)
            {
                return myKeys[0].value;
            }
            for (int i = 1; i < myKeys.Length; i++)
            {
                Keyframe a = myKeys[i - 1];
                Keyframe b = myKeys[i];
                if (time <= b.time)
                {
                    float t = (time - a.time) / (b.time - a.time);
                    return a.value + (b.value - a.value) * t * t * (3 - 2 * t);
                }
            }
            return myKeys[myKeys.Length - 1].value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
