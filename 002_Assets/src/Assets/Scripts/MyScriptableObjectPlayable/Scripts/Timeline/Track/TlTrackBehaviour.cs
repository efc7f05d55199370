/*
 * Clip behaviour that moves between a start point on the source and an end point on the target.
 * OnBehaviourPlay captures the start position and scale, and Evalute, called by the mixer with
 * normalized progress, returns the pose from the animation track or from a straight line.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class TlTrackBehaviour : PlayableBehaviour
{
    public MyPlayable myPlayable { get; set; }

    public AnimationTrack myTrack;
    public AttachPosRotCfg mySourcePos;
    public AttachPosCfg myTargetPos;
    [Tooltip("轨迹在xyz轴上，根据起点/终点距离而缩放的系数")]
    public Vector3 myRangeScale = Vector3.one;
    [Tooltip("是否每帧更新目标点位置")]
    public bool myFollowTarget = false;

    private Vector3 myStartPos;
    private Vector3 myEndPos;
    private Vector3 myStartScale;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        if (myPlayable == null || myPlayable.mySource == null)
            return;

        mySourcePos.CalcPosRot(myPlayable.mySource, out myStartPos, out _, out myStartScale);
        // With myFollowTarget set, the end point is recalculated on every Evalute call instead of
        // once here.
        if (!myFollowTarget)
            CalcEndPos();
    }

    private void CalcEndPos()
    {
        if (myPlayable != null && myPlayable.myTarget != null)
            myEndPos = myTargetPos.CalcPos(myPlayable.myTarget, null);
    }

    /// <param name="normalizedTime">取值范围[0~1]表示当前进度</param>
    public void Evalute(float normalizedTime, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        if (myFollowTarget)
            CalcEndPos();

        if (myTrack != null)
        {
            var time = normalizedTime * myTrack.GetDuration();
            myTrack.Evaluate(time, myStartPos, myEndPos, out pos, out rot, out scale, myRangeScale);
            // The track's scale is relative: it is multiplied by the source scale captured when
            // the clip started playing.
            scale = Vector3.Scale(scale, myStartScale);
        }
        else
        {
            // Without a track, the path is a straight lerp that faces from start to end. For
            // example, progress 0.5 between (0,0,0) and (0,0,4) gives (0,0,2), facing +Z.
            pos = Vector3.Lerp(myStartPos, myEndPos, normalizedTime);
            rot = Quaternion.LookRotation(myEndPos - myStartPos);
            scale = myStartScale;
        }
    }
}
