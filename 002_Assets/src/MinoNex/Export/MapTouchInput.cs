/*
 * Turns mouse button 0 into screen and world touch events and publishes itself through Instance.
 * Each Update runs two tracks with separate state. The screen track starts only when no UI is
 * under the pointer and raises OnDown, movement deltas through OnDrag, OnUp and OnClick. The
 * entity track raycasts on the click-mask layer, holds the hit's MyEntity object or its collider
 * object, and reports drag, drag-out, up, up-out, click and double-click for it, both as events
 * and as SendMessage calls to that object. myDownPos is written by both tracks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common;
namespace Common {
}

public class MapTouchInput : MonoBehaviour {
    public static MapTouchInput Instance;
    public float myClickThreshold = 20f;
    public float myDbClickThreshold = 20f;
    public float myDbClickInterval = 1;
    [Tooltip("drag事件每0.1秒触发一次")]
    public float myDragInterval = 0.1f;
    public float myDragThreshold = 0.01f;
    public event Action<Vector2> OnDrag;
    public event Action<Vector2> OnDown;
    public event Action<Vector2> OnUp;
    public event Action<Vector3> OnClick;
    public bool myScreenDown { get; set; }
    public event Action<GameObject, Vector3> OnEntityDown;
    public event Action<GameObject, Vector3> OnEntityUp;
    public event Action<GameObject> OnEntityUpOut;
    public event Action<GameObject, Vector3> OnEntityDrag;
    public event Action<GameObject> OnEntityDragOut;
    public event Action<GameObject, Vector3> OnEntityClick;
    public event Action<GameObject, Vector3> OnEntityDbClick;
    private int myLayerMask;

    private void Awake()
    {
        // Raycasts hit only the single layer named by the constant.
        myLayerMask = 1 << LayerMask.NameToLayer(Const.WORLD_STAGE_CLICK_MASK);
        MapTouchInput.Instance = this;
    }
    private void OnDestroy()
    {
        MapTouchInput.Instance = null;
    }
    void Update()
    {
        // The private IsPointerOverGameObject raycasts all UI at this position, so a press over
        // any UI hit does not start the screen track.
        if (Input.GetMouseButtonDown(0) && !IsPointerOverGameObject(Input.mousePosition)) {
            myScreenDown = true;
            myPrePos = Input.mousePosition;
            myDownPos = Input.mousePosition;
            if (OnDown != null) {
                OnDown(Input.mousePosition);
            }
        }
        if (myScreenDown) {
            if (Input.GetMouseButtonUp(0)) {
                myScreenDown = false;
                if (OnUp != null) {
                    OnUp(Input.mousePosition);
                }
                // It counts as a click when the release is less than myClickThreshold pixels from
                // the press.
                if (Vector2.Distance(Input.mousePosition, myDownPos) < myClickThreshold) {
                    if (OnClick != null) {
                        OnClick(Input.mousePosition);
                    }
                }
            }
        }
        if (myScreenDown) {
            Vector3 pos = Input.mousePosition;
            // A drag is reported only after the pointer has moved more than one pixel since the
            // last report, and it carries the delta from that point, so the reported deltas add up
            // to the total movement.
            if (Vector2.Distance(pos, myPrePos) > 1) {
                Vector3 offset = pos - myPrePos;
                myPrePos = pos;
                if (OnDrag != null) {
                    OnDrag(offset);
                }
            }
        }
        // The entity track starts only when no object is held and the EventSystem reports no
        // pointer over UI.
        if (myDownObj == null && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject()) {
            if (EventSystem.current && EventSystem.current.IsPointerOverGameObject()) {
                return;
            }
            var mpos = Input.mousePosition;
            RaycastHit rayHit;
            // Rays reach 1000 units. A hit on a child collider resolves to its parent MyEntity, so
            // the entity as a whole is held.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(mpos), out rayHit, 1000, myLayerMask)) {
                var enti = rayHit.collider.GetComponentInParent<MyEntity>();
                if (enti != null) {
                    myDownObj = enti.gameObject;
                } else {
                    myDownObj = rayHit.collider.gameObject;
                }
                myDownPos = mpos;
                myDownObj.SendMessage("OnDown", rayHit.point, SendMessageOptions.DontRequireReceiver);
                if (OnEntityDown != null) {
                    OnEntityDown(myDownObj, rayHit.point);
                }
            }
            // The drag timer and start position reset even when nothing is hit; myDownPos changes
            // only on a hit.
            myPreDragTime = Time.time;
            myPreDragPos = myDownPos;
        }
        // Drag checks run at most once per myDragInterval seconds, about 10 a second with 0.1. All
        // hits are searched for the held object, so other colliders in front do not break the
        // drag.
        if (myDownObj != null && Time.time - myPreDragTime > myDragInterval) {
            myPreDragTime = Time.time;
            var mpos = Input.mousePosition;
            var ray = Camera.main.ScreenPointToRay(mpos);
            var objs = Physics.RaycastAll(ray, 1000, myLayerMask);
            GameObject hitObj = null;
            Vector3 hitPos = Vector3.zero;
            foreach (var item in objs) {
                var enti = item.collider.GetComponentInParent<MyEntity>();
                var obj = enti != null ? enti.gameObject : item.collider.gameObject;
                if (obj == myDownObj) {
                    hitObj = obj;
                    hitPos = item.point;
                    break;
                }
            }
            // Drag-out fires only when the previous check hit the object; clearing myPreDragObj
            // keeps the misses after it silent.
            if (hitObj == null) {
                if (myPreDragObj != null) {
                    myPreDragObj = hitObj;
                    myDownObj.SendMessage("OnDragOut", SendMessageOptions.DontRequireReceiver);
                    if (OnEntityDragOut != null) {
                        OnEntityDragOut(myDownObj);
                    }
                }
            } else if (myPreDragObj == null || Vector3.Distance(myPreDragPos, hitPos) > myDragThreshold) {
                // A drag fires when no drag hit is recorded, or when the hit point has moved more
                // than myDragThreshold from the last recorded point.
                myPreDragObj = hitObj;
                myPreDragPos = hitPos;
                myDownObj.SendMessage("OnDrag", hitPos, SendMessageOptions.DontRequireReceiver);
                if (OnEntityDrag != null) {
                    OnEntityDrag(myDownObj, hitPos);
                }
            }
        }
        // On release the ray is checked again: if it still hits the held object, up is raised,
        // otherwise up-out. myDownObj is cleared in both cases.
        if (Input.GetMouseButtonUp(0) && myDownObj != null) {
            var mpos = Input.mousePosition;
            var ray = Camera.main.ScreenPointToRay(mpos);
            var objs = Physics.RaycastAll(ray, 1000, myLayerMask);
            GameObject hitObj = null;
            Vector3 hitPos = Vector3.zero;
            foreach (var item in objs) {
                var enti = item.collider.GetComponentInParent<MyEntity>();
                var obj = enti != null ? enti.gameObject : item.collider.gameObject;
                if (obj == myDownObj) {
                    hitObj = obj;
                    hitPos = item.point;
                    break;
                }
            }
            if (hitObj == null) {
                myDownObj.SendMessage("OnUpOut", SendMessageOptions.DontRequireReceiver);
                if (OnEntityUpOut != null) {
                    OnEntityUpOut(myDownObj);
                }
            } else {
                myDownObj.SendMessage("OnUp", hitPos, SendMessageOptions.DontRequireReceiver);
                if (OnEntityUp != null) {
                    OnEntityUp(myDownObj, hitPos);
                }
                if (Vector2.Distance(myDownPos, mpos) < myClickThreshold) {
                    myDownObj.SendMessage("OnClick", hitPos, SendMessageOptions.DontRequireReceiver);
                    if (OnEntityClick != null) {
                        OnEntityClick(myDownObj, hitPos);
                    }
                    // A double-click needs the same object, hit points within myDbClickThreshold
                    // and less than myDbClickInterval seconds between clicks. Example: clicks at
                    // 2.0 s and 2.6 s with interval 1 form a double-click; a third at 2.9 s is
                    // only recorded, because the stored click was cleared.
                    if (myPreClickObj == myDownObj
                        && Vector3.Distance(myPreClickPos, hitPos) < myDbClickThreshold
                        && Time.time - myPreClickTime < myDbClickInterval) {
                        myDownObj.SendMessage("OnDbClick", hitPos, SendMessageOptions.DontRequireReceiver);
                        if (OnEntityDbClick != null) {
                            OnEntityDbClick(myDownObj, hitPos);
                        }
                        myPreClickObj = null;
                    } else {
                        myPreClickObj = myDownObj;
                        myPreClickPos = hitPos;
                        myPreClickTime = Time.time;
                    }
                }
            }
            myDownObj = null;
        }
    }
    /// <summary>
    /// Screen position of the latest press, from either track; it is compared with the release for
    /// clicks.
    /// </summary>
    private Vector2 myDownPos;
    private GameObject myDownObj;
    /// <summary>
    /// Screen position where the last screen drag was reported.
    /// </summary>
    private Vector3 myPrePos;
    /// <summary>
    /// The last single click's object, world point and time, kept for double-click matching.
    /// </summary>
    private GameObject myPreClickObj;
    private Vector3 myPreClickPos;
    private float myPreClickTime;
    private float myPreDragTime;
    /// <summary>
    /// Object and world point of the last drag that fired, used for drag-out and threshold checks.
    /// </summary>
    private GameObject myPreDragObj;
    private Vector3 myPreDragPos;

    private bool IsPointerOverGameObject(Vector2 mousePoint)
    {
        // Builds pointer data at the given screen point and raycasts through every EventSystem
        // raycaster; any result counts as being over UI.
        PointerEventData eventDataCurrentPosition = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        eventDataCurrentPosition.position = mousePoint;
        List<RaycastResult> results = new List<RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
