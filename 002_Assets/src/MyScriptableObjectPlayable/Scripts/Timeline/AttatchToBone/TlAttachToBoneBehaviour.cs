/*
 * Clip behaviour that reparents the bound Transform under a named bone of the source or target
 * object. OnBehaviourPlay finds that object's AttachAgent, and the first ProcessFrame after play
 * parents the Transform and applies the configured offset, rotation and uniform scale.
 */
using UnityEngine.Playables;
using UnityEngine;
using System;
using Common;

[Serializable]
public class TlAttachToBoneBehaviour : PlayableBehaviour
{
    public MyPlayable myPlayable { get; set; }

    public bool myFollowSource = true;
    public AttachPosRotCfg myPos;

    private AttachAgent myAttachAgent;
    /// <summary>
    /// Set on the first ProcessFrame and cleared on pause, so the attachment happens once per play.
    /// </summary>
    private bool myAttached;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (myPlayable == null)
        {
            LogUtils.Error("TlAttachToBoneBehaviour myPlayable == null");
            return;
        }

        if (myFollowSource)
        {
            if (myPlayable.mySource != null)
                myAttachAgent = myPlayable.mySource.GetComponent<AttachAgent>();
            else
                LogUtils.Error("TlAttachToBoneBehaviour mySource == null");
        }
        else
        {
            if (myPlayable.myTarget != null)
                myAttachAgent = myPlayable.myTarget.GetComponent<AttachAgent>();
            else
                LogUtils.Error("TlAttachToBoneBehaviour myTarget == null");
        }
    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
        myAttached = false;
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        if (myAttached)
            return;

        // The flag is set before the checks, so a missing agent or binding is not retried until
        // the clip pauses.
        myAttached = true;
        if (myAttachAgent == null)
            return;

        var particle = playerData as Transform;
        if (particle == null)
        {
            LogUtils.Error("TlAttachToBoneBehaviour playerData == null");
            return;
        }

        var bone = myAttachAgent.getBone(myPos.myBoneName);
        // Local values are applied after SetParent, so they are relative to the bone; a myScale of
        // 2 gives a local scale of (2,2,2).
        particle.SetParent(bone);
        particle.localPosition = myPos.myOffset;
        particle.localRotation = myPos.myRotation;
        particle.localScale = Vector3.one * myPos.myScale;
    }
}
