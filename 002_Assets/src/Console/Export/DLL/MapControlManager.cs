/*
 * Routes map input to the MyFreeGround controller on MapRoot's map. Start subscribes to joystick
 * move and stop and to map entity clicks, and OnDestroy unsubscribes. Joystick directions are
 * turned by the main camera's yaw and raised through OnMove, which Awake also wires to
 * MapControlManager_OnMove: a zero vector stops the controller, and any other vector moves it
 * after scaling by MOVE_DIST. The manager also keeps a list of touched entities and drops each one
 * when it leaves or is removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Common {
}

public class MapControlManager : MonoBehaviour {
    const float MOVE_DIST = 100000;
    public static MapControlManager Instance;
    private void Awake()
    {
        MapControlManager.Instance = this;
        OnMove += MapControlManager_OnMove;
    }

    private void MapControlManager_OnMove(Vector3 dir)
    {
        var ctrler = MapRoot.Instance.myMap.GetComponent<MyFreeGround>();
        // Instance_OnStop sends Vector3.zero, and that value is the stop signal.
        if (dir == Vector3.zero) {
            ctrler.Stop();
            return;
        }
        // Example: (0,0,1) is passed to TryMove as (0,0,100000).
        ctrler.TryMove(dir * MOVE_DIST);
    }

    private void OnDestroy()
    {
        MapControlManager.Instance = null;
        if (JoyStickMoveMsg.Instance != null) {
            JoyStickMoveMsg.Instance.OnMove -= Instance_OnMove;
            JoyStickMoveMsg.Instance.OnStop -= Instance_OnStop;
        }
        if (MapTouchInput.Instance != null) {
            MapTouchInput.Instance.OnEntityClick -= Instance_OnEntityClick;
        }
    }
    /// <summary>
    /// Subscribing in Start rather than Awake lets JoyStickMoveMsg and MapTouchInput set their
    /// Instance in their own Awake first; if either is absent, that input is not wired.
    /// </summary>
    private void Start()
    {
        if (JoyStickMoveMsg.Instance != null) {
            JoyStickMoveMsg.Instance.OnMove += Instance_OnMove;
            JoyStickMoveMsg.Instance.OnStop += Instance_OnStop;
        }
        if (MapTouchInput.Instance != null) {
            MapTouchInput.Instance.OnEntityClick += Instance_OnEntityClick;
        }
    }

    private void Instance_OnStop()
    {
        if (OnMove != null) {
            OnMove(Vector3.zero);
        }
    }

    private void Instance_OnMove(Vector3 dir)
    {
        if (OnMove != null) {
            OnMove(AdjustDirByCamera(dir));
        }
    }

    public Vector3 AdjustDirByCamera(Vector3 dir)
    {
        // Only the yaw is used, so camera pitch does not tilt the direction; with yaw 90, (0,0,1)
        // becomes (1,0,0).
        var y = Camera.main.transform.rotation.eulerAngles.y;
        var q = Quaternion.Euler(Vector3.up * y);
        return q * dir;
    }

    private void Instance_OnEntityClick(GameObject obj, Vector3 pos)
    {
        // Only clicked objects that carry a MyEntity are forwarded.
        var entity = obj.GetComponent<MyEntity>();
        if (entity != null) {
            FireEntityClick(entity);
        }
    }

    public event Action<MyEntity> OnEntityClick;
    public List<MyEntity> myTouchEntityList = new List<MyEntity>();
    public event Action<MyEntity> OnEntityTouch;
    public event Action<MyEntity> OnEntityLeave;
    public delegate void MoveDel(Vector3 dir);
    public event MoveDel OnMove;

    public void FireEntityClick(MyEntity entity)
    {
        if (OnEntityClick != null) {
            OnEntityClick(entity);
        }
    }
    public void FireEntityTouch(MyEntity entity)
    {
        this.myTouchEntityList.Add(entity);
        // Subscribing to removal makes a removed entity leave the list and raise OnEntityLeave.
        entity.OnRemoveEvent += Entity_OnRemoveEvent;
        if (OnEntityTouch != null) {
            OnEntityTouch(entity);
        }
    }

    private void Entity_OnRemoveEvent(MyEntity entity)
    {
        this.FireEntityLeave(entity);
    }

    public void FireEntityLeave(MyEntity entity)
    {
        // Remove drops one occurrence of the entity and unsubscribes one handler.
        this.myTouchEntityList.Remove(entity);
        entity.OnRemoveEvent -= Entity_OnRemoveEvent;
        if (OnEntityLeave != null) {
            OnEntityLeave(entity);
        }
    }
}
