/*
 * Turns joystick events into movement events and publishes itself through the static Instance set
 * in Awake, so myJoyStick must already be assigned then. Offsets longer than myStartRadius mark
 * movement as started; after that, shorter nonzero offsets also move. OnMove maps the stick's x,y
 * onto the ground plane's x,z.
 */
using System;
using UnityEngine;

public class JoyStickMoveMsg : MonoBehaviour {
    public static JoyStickMoveMsg Instance;
    public float myStartRadius = 10;

    public JoyStick myJoyStick;

    bool myStarted = false;

    public event Action OnStart;
    public event Action OnStop;
    public event Action<Vector3> OnMove;

    private void Awake()
    {
        JoyStickMoveMsg.Instance = this;
        myJoyStick.OnJoyStickStart += MyJoyStick_OnJoyStickStart;
        myJoyStick.OnJoyStickEnd += MyJoyStick_OnJoyStickEnd;
        myJoyStick.OnJoyStick += MyJoyStick_OnJoyStick;
    }

    private void OnDestroy()
    {
        JoyStickMoveMsg.Instance = null;
    }

    private void MyJoyStick_OnJoyStick(GameObject obj, Vector2 pos)
    {
        float dist = pos.magnitude;
        // Example with radius 10: (3,4) has length 5, so it is dropped before any longer offset
        // and passed after one; lengths under 0.01 are always dropped.
        if (dist > myStartRadius) {
            if (myStarted == false) {
                myStarted = true;
                if (OnStart != null) {
                    OnStart();
                }
            }
        } else {
            if (dist < 0.01f) {
                return;
            }
            if (myStarted == false) {
                return;
            }
        }
        var dir = new Vector3(pos.x, 0, pos.y);
        if (OnMove != null) {
            OnMove(dir);
        }
    }

    private void MyJoyStick_OnJoyStickEnd(GameObject obj)
    {
        if (OnStop != null) {
            OnStop();
        }
    }

    private void MyJoyStick_OnJoyStickStart(GameObject obj)
    {
        if (OnStart != null) {
            OnStart();
        }
    }
}
