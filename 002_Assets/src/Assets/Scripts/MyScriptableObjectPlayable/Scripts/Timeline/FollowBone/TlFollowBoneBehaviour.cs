/*
 * Timeline clip behaviour that, on play, picks the source or target object of its MyPlayable;
 * then, on each Evalute call from the mixer, it returns a pose taken from that object, optionally
 * offset by an animated track.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TlFollowBoneBehaviour : PlayableBehaviour
{
    public MyPlayable myPlayable { get; set; }

    public bool myFollowSource = true;
    public float myTrackScale = 1f;
    public float myTrackSpeed = 1f;
    public AttachPosRotCfg myPos;
    public AnimationTrack myTrack;

    private GameObject myAttachGo;


    /// <summary>
    /// Only decides which object to follow; the pose itself is computed per frame in Evalute.
    /// </summary>
    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (myPlayable == null)
        {
            LogUtils.Error("TlFollowBoneBehaviour playerData == null");
            return;
        }

        if (myFollowSource)
        {
            // When the chosen object is missing, this logs and leaves myAttachGo unchanged.
            if (myPlayable.mySource != null)
                myAttachGo = myPlayable.mySource;
            else
                LogUtils.Error("TlFollowBoneBehaviour mySource == null");
        }
        else
        {
            if (myPlayable.myTarget != null)
                myAttachGo = myPlayable.myTarget;
            else
                LogUtils.Error("TlFollowBoneBehaviour myTarget == null");
        }
    }

    public void Evalute(float time, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        if (myAttachGo == null)
        {
            pos = Vector3.zero;
            rot = Quaternion.identity;
            scale = Vector3.one;
            return;
        }

        myPos.CalcPosRot(myAttachGo, out pos, out rot, out scale);
        if (myTrack != null)
        {
            Vector3 pos2;
            Quaternion rot2;
            Vector3 scale2;
            // myTrackSpeed multiplies the clip's local time, so a value of 2 plays the track twice
            // as fast.
            myTrack.Evaluate(time * myTrackSpeed, out pos2, out rot2, out scale2);
            // The track offset is scaled by myTrackScale, rotated into the attach frame, then
            // multiplied by the attach scale. For example, offset (0,0,1) with myTrackScale 2,
            // identity rotation and scale (1,1,3) adds (0,0,6).
            pos = pos + Vector3.Scale(rot * (pos2 * myTrackScale), scale);
            rot = rot * rot2;
            scale = Vector3.Scale(scale, scale2);
        } 
    }
}
