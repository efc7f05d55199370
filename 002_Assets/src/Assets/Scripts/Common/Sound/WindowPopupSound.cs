/*
 * When the window opens, waits 0.1 seconds in a coroutine and then plays the clip on
 * SoundManager's shared effect channel; closing does nothing.
 */
using System.Collections;
using UnityEngine;

// 窗口弹出时播放音效
public class WindowPopupSound : MonoBehaviour, IWindowHandler
{
	public AudioClip myClip;
	public float myVolume = 1f;
	public bool myLoop;

	public void OnOpen()
	{
		StartCoroutine(DelayPlay());
	}

	public void OnClose()
	{

	}

	private IEnumerator DelayPlay()
	{
		yield return new WaitForSeconds(0.1f);
		Play();
	}

	public void Play()
	{
		if (myClip == null)
			return;

		SoundManager.Instance.Play(myClip, myVolume, myLoop);
	}
}
