/*
 * Copies the UISound settings found on myPrefab onto a new UISound added to this object, then
 * forwards Play and Stop to it.
 */
using UnityEngine;

public class UISoundPrefab : MonoBehaviour
{
	public GameObject myPrefab;
	public UISound mySound;
	protected CSLeaker __leaker;

	void Awake()
	{
		__leaker = CSLeaker.Create(this);
		UISound sound = myPrefab.GetComponent<UISound>();
		if (sound != null)
		{
			// The added UISound has no AudioSource, so its Play and Stop go through SoundManager.
			mySound = this.gameObject.AddComponent<UISound>();
			sound.Clone(mySound);
		}
	}

	public void Play()
	{
		mySound.Play();
	}

	public void Stop()
	{
		mySound.Stop();
	}
}
