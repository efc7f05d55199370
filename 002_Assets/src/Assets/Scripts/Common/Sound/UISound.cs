/*
 * Plays a window sound either on its own AudioSource, which is set to 2D and not to play on awake,
 * or through SoundManager's shared effect channel when no AudioSource is assigned.
 */
using UnityEngine;

// 窗口音效
public class UISound : MonoBehaviour
{
	public AudioSource myAudioSource;
	public AudioClip myClip;
	public bool myLoop;
	public float myVolume = 1f;
	protected CSLeaker __leaker;

	void Awake()
	{
		__leaker = CSLeaker.Create(this);
		if (myAudioSource != null)
		{
			myAudioSource.playOnAwake = false;
			myAudioSource.spatialBlend = 0;			// 2D
		}
	}

	// 播放
	public void Play()
	{
		if (myAudioSource != null)
		{
			// A null myClip keeps whatever clip the AudioSource already holds.
			if (myClip != null)
				myAudioSource.clip = myClip;

			myAudioSource.Play();
		}
		else
		{
			if (myClip == null)
				return;

			SoundManager.Instance.Play(myClip, myVolume, myLoop);
		}
	}

	// 停止
	public void Stop()
	{
		if (myAudioSource != null)
		{
			myAudioSource.Stop();
		}
		else
		{
			SoundManager.Instance.Stop();
		}
	}

	/// <summary>
	/// Copies clip, volume and loop into another UISound; the AudioSource reference is not copied.
	/// </summary>
	public void Clone(UISound sound)
	{
		sound.myClip = this.myClip;
		sound.myVolume = this.myVolume;
		sound.myLoop = this.myLoop;
	}
}
