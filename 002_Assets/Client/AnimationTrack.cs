/*
 * Stores a keyframed path as seven curves and samples it either as a raw local transform or
 * stretched between two world points. The two-point Evaluate first samples the raw curves. It then
 * turns the offset to face the end point and scales it by the distance times rangeScale.
 */
using UnityEngine;

// 曲线记录的一段轨迹（位置、欧拉角、缩放），时间轴的 Tl*Behaviour 用它做特效的飞行路线
public class AnimationTrack : ScriptableObject
{
    public float myDuration = 1f;
    public AnimationCurve myPosX = new AnimationCurve();
    public AnimationCurve myPosY = new AnimationCurve();
    public AnimationCurve myPosZ = new AnimationCurve();
    public AnimationCurve myRotX = new AnimationCurve();
    public AnimationCurve myRotY = new AnimationCurve();
    public AnimationCurve myRotZ = new AnimationCurve();
    /// <summary>
    /// Defaults to a constant 1, so a track with no scale keys keeps its size.
    /// </summary>
    public AnimationCurve myScale = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

    public float GetDuration()
    {
        return myDuration;
    }

    public void Evaluate(float time, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        pos = new Vector3(myPosX.Evaluate(time), myPosY.Evaluate(time), myPosZ.Evaluate(time));
        rot = Quaternion.Euler(myRotX.Evaluate(time), myRotY.Evaluate(time), myRotZ.Evaluate(time));
        scale = Vector3.one * myScale.Evaluate(time);
    }

    // 从 start 飞到 end：轨迹的 z 轴指向终点，各轴按两点距离乘 rangeScale 缩放
    public void Evaluate(float time, Vector3 start, Vector3 end, out Vector3 pos, out Quaternion rot, out Vector3 scale, Vector3 rangeScale)
    {
        Evaluate(time, out Vector3 offset, out Quaternion localRot, out scale);
        Vector3 dir = end - start;
        Quaternion look = dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(dir);
        // Example: start at the origin, end (0,0,10), offset (0,0,0.5), rangeScale one: look is
        // identity and pos is (0,0,5), halfway. If start equals end, pos stays at start.
        pos = start + look * Vector3.Scale(offset, rangeScale * dir.magnitude);
        rot = look * localRot;
    }
}
