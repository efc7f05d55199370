/*
 * Switches the camera to follow mode, then finishes the landing: immediately, or after
 * myLandEffect stops when the entity is new and an effect is set. Finishing shows the joystick,
 * ends the fly animation and re-enables MoveAgent movement, reversing what MyActionWorldFly.Start
 * turned off.
 */
using Common;

using UnityEngine;

public class MyActionWorldLand : MyActionBase<Common.ActionWorldLandComponent>
{
    public GameObject myLandEffect;

    private MyPlayable myPlayable;

    private void Start()
    {
        MapCameraManager.Instance.SetCameraType(MapCameraManager.CameraType.Follow);
        if (myEntity.myNewEntity && myLandEffect != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(myLandEffect, myApplyEntity.gameObject, myApplyEntity.myTransform.Position);

            // If the effect has already stopped when PlayPlayable returns, finishing runs now
            // instead of waiting on OnStop.
            if (myPlayable.myStatus == MyPlayable.PlayableStatus.Stop)
            {
                MyPlayable_OnStop(myPlayable);
                return;
            }

            myPlayable.OnStop += MyPlayable_OnStop;
        }
        else
        {
            // Passes null because no effect ran; the handler does not use its argument.
            MyPlayable_OnStop(null);
        }
    }

    private void MyPlayable_OnStop(MyPlayable playable)
    {
        JoyStickMoveMsg.Instance.gameObject.SetActive(true);

        var animationController = myApplyEntity.GetComponent<AnimationController>();
        if (animationController != null)
        {
            animationController.FlyEnd();
        }

        var moveAgent = myApplyEntity.GetComponent<MoveAgent>();
        if (moveAgent != null)
        {
            moveAgent.SetMoveEnable(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (myPlayable != null)
        {
            myPlayable.Stop(false);
        }
    }
}
