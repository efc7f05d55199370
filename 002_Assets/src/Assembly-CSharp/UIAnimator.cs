/*
 * Applies an Animator state's first pose at once, then resumes playback through DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class UIAnimator
{
    public static void Play(Animator animator, string stateName)
    {
        animator.Play(stateName);
        animator.enabled = false;
        animator.Update(0f);
        // Re-enabling waits for DOTween to run this sequence, so it never happens within this
        // call.
        DOTween.Sequence().AppendInterval(0f).AppendCallback(() => animator.enabled = true).Play();
    }
}
