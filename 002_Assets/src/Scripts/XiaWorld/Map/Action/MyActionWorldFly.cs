/*
 * Flies an entity toward a target each frame: TmpTarget when it is set, otherwise the free
 * camera's focus object. Start switches the camera to free mode, hides the joystick, plays the fly
 * animation and turns off MoveAgent movement. LateUpdate starts moving once the target is farther
 * than myFollowThreshold. It steers velocity toward a preferred speed within myMaxAcceleration and
 * turns the entity toward its motion, or toward the camera's yaw when close. It settles once the
 * entity is close, slow and aligned, raising OnReachTmpTarget when TmpTarget was the goal.
 */
using Common;

using UnityEngine;

public class MyActionWorldFly : MyActionBase<Common.ActionWorldFlyComponent>
{
    [Tooltip("期望靠近速度是当前距离的几次方")]
    public float myPreferSpdPower = 1;
    [Tooltip("距离多远开始跟随飞行")]
    public float myFollowThreshold;
    [Tooltip("最高飞行速度")]
    public float myMaxSpeed;
    [Tooltip("期望靠近速度和当前距离的系数")]
    public float myPreferSpdFactor;
    [Tooltip("最大加速度")]
    public float myMaxAcceleration;
    [Tooltip("转向速度")]
    public float myRotateSpeed;
    [Tooltip("距离多远时开始转向摄像机方向")]
    public float myEndRotateDist;

    private bool myMoving;
    private Vector3 myPreSpd;
    private AnimationController myAnimationController;

    /// <summary>
    /// When set, this replaces the camera focus as the flight target.
    /// </summary>
    public Vector3? TmpTarget { get; set; }
    public event System.Action OnReachTmpTarget;

    private void Start()
    {
        MapCameraManager.Instance.SetCameraType(MapCameraManager.CameraType.Free);
        MapCameraManager.Instance.GetCurCameraController().GetComponent<FreeCameraController>().SetFocusPosition(myApplyEntity.myTransform.Position);
        JoyStickMoveMsg.Instance.gameObject.SetActive(false);
        myAnimationController = myApplyEntity.GetComponent<AnimationController>();
        if (myAnimationController != null)
        {
            myAnimationController.Fly();
        }

        var moveAgent = myApplyEntity.GetComponent<MoveAgent>();
        if (moveAgent != null)
        {
            moveAgent.SetMoveEnable(false);
        }
    }

    private void LateUpdate()
    {
        Vector3 targetPos;
        if (TmpTarget != null)
        {
            targetPos = TmpTarget.Value;
        }
        else
        {
            if (FreeCameraController.Instance == null)
            {
                return;
            }

            targetPos = FreeCameraController.Instance.myFocusObj.transform.position;
        }

        var dif = targetPos - myApplyEntity.transform.position;
        var dist = dif.magnitude;
        // Motion starts only beyond myFollowThreshold, but once started it goes on inside the
        // threshold until the settle check below stops it.
        if (!myMoving && dist > myFollowThreshold)
        {
            myMoving = true;
        }

        if (!myMoving)
        {
            return;
        }

        var preferSpd = GetPreferSpeed(dif);
        var difSpd = preferSpd - myPreSpd;
        // Limits the change in velocity per frame. For example, myMaxAcceleration 20 and deltaTime
        // 0.05 allow a 1-unit change; a larger gap moves myPreSpd 1 unit toward preferSpd.
        float speedDif = myMaxAcceleration * Time.deltaTime;
        Vector3 curSpd;
        if (difSpd.magnitude < speedDif)
        {
            curSpd = preferSpd;
        }
        else
        {
            curSpd = myPreSpd + difSpd.normalized * speedDif;
        }

        myPreSpd = curSpd;

        Vector3 deltaSpd = curSpd * Time.deltaTime;
        myApplyEntity.myTransform.Position += deltaSpd;

        var preferRot = GetPreferRotation(curSpd, dist);
        var curRot = myApplyEntity.myTransform.Rotation;
        myApplyEntity.myTransform.Rotation = Quaternion.RotateTowards(curRot, preferRot, myRotateSpeed * Time.deltaTime);

        // The check uses the distance measured before this frame's step. myPreSpd is reset so the
        // next start accelerates from rest.
        if (dist < 0.1f && curSpd.magnitude < 0.1f && Quaternion.Angle(preferRot, myApplyEntity.myTransform.Rotation) < 1f)
        {
            myPreSpd = Vector3.zero;
            myMoving = false;
            if (TmpTarget != null)
            {
                OnReachTmpTarget?.Invoke();
            }
        }
    }

    private Vector3 GetPreferSpeed(Vector3 dir)
    {
        // Speed is min(myMaxSpeed, dist^power * factor). For example, dist 4, power 1 and factor
        // 0.5 give 2, so the entity slows as it closes in.
        return dir.normalized * Mathf.Min(myMaxSpeed, Mathf.Pow(dir.magnitude, myPreferSpdPower) * myPreferSpdFactor);
    }

    private Quaternion GetPreferRotation(Vector3 speed, float dist)
    {
        var targetRot = Quaternion.LookRotation(speed);
        if (dist <= myEndRotateDist)
        {
            // The weight is dist / myEndRotateDist. At dist 0 the result is the main camera's yaw;
            // at myEndRotateDist it is the heading of the motion.
            return Quaternion.Lerp(Quaternion.Euler(0, Camera.main.transform.rotation.eulerAngles.y, 0), targetRot, dist / myEndRotateDist);
        }
        else
        {
            return targetRot;
        }
    }
}
