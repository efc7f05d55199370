/*
 * Sets up to three Animator parameters, one bool, one int and one float, on the first processed
 * frame of a clip. When EndResume is true, it restores their earlier values when the clip pauses.
 */
using UnityEngine.Playables;
using UnityEngine;
using System;
using Common;

[Serializable]
public class TlAnimatorParamBehaviour : PlayableBehaviour
{
    /// <summary>
    /// Stays true until the first ProcessFrame after play; OnBehaviourPause resets it, so the next
    /// play applies the values again.
    /// </summary>
    private bool myFirstFrame = true;
    [Tooltip("结束后是否恢复原始属性")]
    public bool EndResume = true;

    public string BoolKey;
    public bool BoolValue;
    /// <summary>
    /// Original values are read just before they are overwritten, so a restore returns whatever the
    /// Animator held when the clip started.
    /// </summary>
    private bool BoolOriginValue;

    public string IntKey;
    public int IntValue;
    private int IntOriginValue;

    public string FloatKey;
    public float FloatValue;
    private float FloatOriginValue;

    private Animator myAnimator;

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        myFirstFrame = true;
        if (!EndResume)
            return;

        if (myAnimator == null)
            return;

        // A null or empty key skips that parameter both when setting it and when restoring it.
        if (!string.IsNullOrEmpty(BoolKey))
            myAnimator.SetBool(BoolKey, BoolOriginValue);
        if (!string.IsNullOrEmpty(IntKey))
            myAnimator.SetInteger(IntKey, IntOriginValue);
        if (!string.IsNullOrEmpty(FloatKey))
            myAnimator.SetFloat(FloatKey, FloatOriginValue);
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        if (!myFirstFrame)
            return;

        myFirstFrame = false;
        var go = playerData as GameObject;
        if (go == null)
            return;

        // An Animator found through an AnimationController component takes priority over an
        // Animator directly on the bound object.
        var controller = go.GetComponent<AnimationController>();
        if (controller != null)
            myAnimator = controller.myAnimator;
        else
            myAnimator = go.GetComponent<Animator>();

        if (myAnimator == null)
        {
            LogUtils.Error("TlAnimatorParamBehaviour myAnimator == null");
            return;
        }

        if (!string.IsNullOrEmpty(BoolKey))
        {
            BoolOriginValue = myAnimator.GetBool(BoolKey);
            myAnimator.SetBool(BoolKey, BoolValue);
        }
        if (!string.IsNullOrEmpty(IntKey))
        {
            IntOriginValue = myAnimator.GetInteger(IntKey);
            myAnimator.SetInteger(IntKey, IntValue);
        }
        if (!string.IsNullOrEmpty(FloatKey))
        {
            FloatOriginValue = myAnimator.GetFloat(FloatKey);
            myAnimator.SetFloat(FloatKey, FloatValue);
        }
    }
}
