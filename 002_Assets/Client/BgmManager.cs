/*
 * Plays background music through this object's AudioSource and publishes the latest instance in
 * Instance. Play records the requested clip, then a coroutine fades the volume to 0, swaps the
 * clip, loop flag and mixer group, restarts playback, and fades up to the new volume.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

// 背景音乐：换曲时先淡出当前的，再淡入新的
[RequireComponent(typeof(AudioSource))]
public class BgmManager : MonoBehaviour
{
    public static BgmManager Instance;

    private AudioSource mySource;

    private AudioClip targetClip;

    void Awake()
    {
        Instance = this;
        mySource = GetComponent<AudioSource>();
        targetClip = mySource.clip;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    // def：是否场景的默认音乐（调用方标记用）
    public void Play(AudioClip clip, float volume, float fadeoutTime, float fadeinTime, bool loop, AudioMixerGroup group, bool def)
    {
        // The check is against the last requested clip, which Awake seeds from the source, so a
        // repeated request changes nothing, even mid-fade.
        if (targetClip == clip)
        {
            return;
        }
        targetClip = clip;
        // Stops any running fade so only one coroutine writes the volume; the next fade starts
        // from wherever that one left off.
        StopAllCoroutines();
        // Switching back to the still-loaded clip during a fade-out only fades it back up, without
        // restarting it.
        if (mySource.clip == clip)
        {
            StartCoroutine(Fade(mySource.volume, volume, fadeinTime));
            return;
        }
        StartCoroutine(DoPlay(clip, volume, fadeoutTime, fadeinTime, loop, group));
    }

    private IEnumerator DoPlay(AudioClip clip, float volume, float fadeoutTime, float fadeinTime, bool loop, AudioMixerGroup group)
    {
        yield return Fade(mySource.volume, 0, fadeoutTime);
        mySource.clip = clip;
        mySource.loop = loop;
        mySource.outputAudioMixerGroup = group;
        mySource.Play();
        yield return Fade(0, volume, fadeinTime);
    }

    private IEnumerator Fade(float from, float to, float time)
    {
        // When time is 0 or less the loop never runs, and the volume jumps straight to the target.
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            mySource.volume = Mathf.Lerp(from, to, t / time);
            yield return 0;
        }
        mySource.volume = to;
    }
}
