/*
 * Base for property panels that play a staggered effect across their property items. PlayEffect
 * stops any running effects and then starts each active item's effect with myEffectInterval
 * seconds between starts. It finishes once the coroutine of the last started item ends. Inactive
 * items are skipped in both playing and stopping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterPanelPropPanelBase : PlayerUIBase
{
    public List<PlayerPropItem> myPropItems;
    public float myEffectInterval = 0.1f;

    public IEnumerator PlayEffect()
    {
        // Stopping first lets a replay start from a clean state rather than overlapping a run
        // already in progress.
        StopEffect();
        Coroutine lastCor = null;
        foreach (PlayerPropItem item in myPropItems)
        {
            if (item.gameObject.activeSelf)
            {
                lastCor = StartCoroutine(item.PlayEffect());
                yield return new WaitForSeconds(myEffectInterval);
            }
        }
        if (lastCor != null)
        {
            // Only the last coroutine is awaited. Earlier items started sooner, but any that run
            // longer may still be playing when this returns.
            yield return lastCor;
        }
    }

    public void StopEffect()
    {
        foreach (PlayerPropItem item in myPropItems)
        {
            if (item.gameObject.activeSelf)
            {
                item.StopEffect();
            }
        }
    }
}
