/*
 * Plays a click sound through SoundManager when the Toggle on the same object changes value, by
 * default only when it switches on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour
{
	public AudioClip myClip;
	public float myVolume = 1f;
	public bool myOnlyPlayWhileOn = true;
	protected CSLeaker __leaker;


	private void Awake()
	{
		__leaker = CSLeaker.Create(this);
		var Toggle = GetComponent<Toggle>();
		if (Toggle == null)
			return;

		Toggle.onValueChanged.AddListener(HandleOnValueChanged);
	}

	private void HandleOnValueChanged(bool on)
	{
		// With myOnlyPlayWhileOn false, switching the toggle off also plays the click.
		if (myOnlyPlayWhileOn && !on)
			return;

		if (SoundManager.Instance != null)
			SoundManager.Instance.PlayClick(myClip, myVolume);
	}
}
