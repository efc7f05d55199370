/*
 * Holds background-music settings for a UI element and passes them unchanged to BgmManager when
 * Play is called; nothing plays automatically in Awake.
 */
using UnityEngine.Audio;
using UnityEngine;

public class UIBgm : MonoBehaviour
{
	public AudioClip myClip;
	public float myVolume = 1f;
	public bool myDef = true;
	public float myFadeoutTime;                         // 淡出时间
	public float myFadeinTime;                          // 淡入时间
	public bool myLoop;                                 // 是否循环
	public AudioMixerGroup myGroup;
	protected CSLeaker __leaker;

	void Awake()
	{
		__leaker = CSLeaker.Create(this);
	}

	public void Play()
	{
		// Play does nothing if no BgmManager instance exists.
		if (BgmManager.Instance != null)
			BgmManager.Instance.Play(myClip, myVolume, myFadeoutTime, myFadeinTime, myLoop, myGroup, myDef);
	}
}
