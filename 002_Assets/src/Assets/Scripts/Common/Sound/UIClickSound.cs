/*
 * Plays the assigned clip at myVolume on SoundManager's click channel whenever this UI object
 * receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickSound : MonoBehaviour, IPointerClickHandler
{
	public AudioClip myClip;
	public float myVolume = 1F;

	public void OnPointerClick(PointerEventData eventData)
	{
		SoundManager.Instance.PlayClick(myClip, myVolume);
	}
}
