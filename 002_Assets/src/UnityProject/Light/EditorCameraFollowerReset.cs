/*
 * Holds only serialized tuning values: two curves, a camera centre range and near and far
 * distances; the class has no methods.
 */
using UnityEngine;

public class EditorCameraFollowerReset : MonoBehaviour 
{
    public AnimationCurve myFarCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    public AnimationCurve myNearCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    public float myCameraCenterMin = -31.6f;
    public float myCameraCenterMax = 31.72f;

    public float myNearValue = -2;
    public float myNearDist = -20;

    public float myFarDist = 200;


}
