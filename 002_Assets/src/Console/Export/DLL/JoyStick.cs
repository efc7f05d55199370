/*
 * Drives a virtual joystick from UI pointer events. A press moves the background to the press
 * point, clamped to myBgMin/myBgMax, and raises OnJoyStickStart. Each drag converts the pointer
 * into the background's local space, moves the knob up to myRadiusView from the centre, turns the
 * direction marker and raises OnJoyStick with the raw offset. A release or disable returns the
 * background to myDefaultPos, recentres the knob without an event, hides the marker and raises
 * OnJoyStickEnd. Drags are ignored unless myDown shows a press in progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common;

public class JoyStick : EventTrigger {
    public GameObject myBackground;
    public GameObject myButton;
    public GameObject myDirection;
    public GameObject myDefaultPos;

    public float myRadiusView = 80;
    public float myRadius = 160;
    public float myDynamicRadius = 160;
    public Vector2 myBgMin = new Vector2(-10000f, -10000f);
    public Vector2 myBgMax = new Vector2(10000f, 10000f);

    public event Action<GameObject> OnJoyStickStart;
    public event Action<GameObject> OnJoyStickEnd;
    public event Action<GameObject, Vector2> OnJoyStick;

    Vector3 myPreOffset = Vector3.zero;
    bool myDown = false;
    private Canvas myCanvas;
    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
        myCanvas = this.GetComponentInParent<Canvas>();
    }

    private void OnDisable()
    {
        if (myDown) {
            // OnPointerUp never reads its argument, so passing null still ends the press and
            // raises OnJoyStickEnd.
            this.OnPointerUp(null);
        }
    }

    /// <summary>
    /// Releases the stick when visibility turns off during a press.
    /// </summary>
    private void Instance_OnVisibleUpdate(bool visible)
    {
        if (visible == false && myDown) {
            this.OnPointerUp(null);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (!myDown) {
            return;
        }

        Vector2 localPoint = new Vector2();
        // The point is local to the background, which the press moved under the finger, so the
        // offset is measured from where the press began.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            myBackground.transform as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out localPoint);
        var offset = (Vector3)(localPoint);
        DragButton(offset);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        myDown = true;
        Vector2 localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            this.transform as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out localPoint);

        localPoint.x = Mathf.Clamp(localPoint.x, myBgMin.x, myBgMax.x);
        localPoint.y = Mathf.Clamp(localPoint.y, myBgMin.y, myBgMax.y);

        myBackground.transform.localPosition = localPoint;
        myButton.transform.localPosition = Vector3.zero;
        myPreOffset = Vector3.zero;

        if (OnJoyStickStart != null) {
            OnJoyStickStart(this.gameObject);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        myDown = false;
        myBackground.transform.position = myDefaultPos.transform.position;
        // fireEvent is false, so recentring sends no zero OnJoyStick event; listeners learn of the
        // release only through OnJoyStickEnd.
        DragButton(Vector2.zero, false);
        // DragButton has just activated the marker, so it is hidden afterwards.
        myDirection.SetActive(false);
        if (OnJoyStickEnd != null) {
            OnJoyStickEnd(this.gameObject);
        }
    }

    void DragButton(Vector3 offset, bool fireEvent = true)
    {
        Vector3 preOffset = myButton.transform.localPosition;
        // Only the drawn knob is clamped; the event still gets the full offset. Example: (120,160)
        // has length 200, which is over 80, so the knob sits at (48,64) while (120,160) is sent.
        if (offset.magnitude > myRadiusView) {
            myButton.transform.localPosition = offset.normalized * myRadiusView;
        } else {
            myButton.transform.localPosition = offset;
        }

        myDirection.SetActive(true);
        // 360/2/π converts radians to degrees; an offset of (0,1) gives 90°.
        myDirection.transform.localRotation = Quaternion.Euler(0, 0, 360f / 2 / Mathf.PI * Mathf.Atan2(offset.y, offset.x));
        if (fireEvent) {
            FireEvent(offset);
        }
    }

    void FireEvent(Vector3 offset)
    {
        myPreOffset = offset;
        var offXz = new Vector2(offset.x, offset.y);
        if (OnJoyStick != null) {
            OnJoyStick(this.gameObject, offXz);
        }
    }
}
