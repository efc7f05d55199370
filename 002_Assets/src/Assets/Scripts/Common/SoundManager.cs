/*
 * Singleton that plays clips on two AudioSources, a general effect channel and a separate click
 * channel, setting the chosen source's volume from the most recently requested volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	private float myVolume = 1f;

	// 音效组
	public AudioSource myAudioSource;
	// 点击音效. 由于不支持多个地方同时播放, 所以只有一个音效通道
	public AudioSource myAudioSourceClick;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A volume of zero disables the source, so _Play skips Play; a volume of 0.5 keeps it enabled
	/// and plays at 0.5.
	/// </summary>
	private void UpdateVolume(AudioSource source)
	{
		source.volume = myVolume;
		source.enabled = source.volume > 0;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void Play(AudioClip clip, float volume, bool loop = false)
	{
		_Play(myAudioSource, clip, volume, loop);
	}

	public void PlayClick(AudioClip clip, float volume, bool loop = false)
	{
		_Play(myAudioSourceClick, clip, volume, loop);
	}

	public void _Play(AudioSource source, AudioClip clip, float volume, bool loop)
	{
		if (clip == null)
			return;

		myVolume = volume;
		UpdateVolume(source);
		source.clip = clip;
		source.loop = loop;
		if (source.enabled)
			source.Play();
	}

	public void Stop()
	{
		// Stop mutes rather than calling AudioSource.Stop: volume 0 disables the effect source.
		myVolume = 0;
		UpdateVolume(myAudioSource);
	}
}
