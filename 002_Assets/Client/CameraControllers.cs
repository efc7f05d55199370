/*
 * Two camera rigs that move Camera.main in LateUpdate. The free one drags a focus object with the
 * mouse and keeps the camera at a fixed offset from it. The fixed one places the camera at an
 * offset from a set point and aims it along the reverse of that offset.
 */
using UnityEngine;

// 自由镜头：拖动屏幕移动焦点，主镜头跟着焦点
public class FreeCameraController : MonoBehaviour
{
    public static FreeCameraController Instance;

    public GameObject myFocusObj;
    public Vector3 myOffset = new Vector3(0, 10, -10);
    public float myDragSpeed = 0.02f;
    [Tooltip("关掉时不响应拖动")]
    public bool myEnable = true;

    private Vector3? myDragPos;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    public void SetFocusPosition(Vector3 pos)
    {
        myFocusObj.transform.position = pos;
    }

    void LateUpdate()
    {
        Transform cam = Camera.main.transform;
        if (myEnable && Input.GetMouseButtonDown(0))
        {
            myDragPos = Input.mousePosition;
        }
        if (!myEnable || Input.GetMouseButtonUp(0))
        {
            myDragPos = null;
        }
        if (myDragPos != null)
        {
            // The screen delta is turned into camera axes and subtracted, so the focus moves
            // against the drag; a 100-pixel drag to the right at speed 0.02 moves it 2 units
            // toward camera left.
            myFocusObj.transform.position -= cam.rotation * (Input.mousePosition - myDragPos.Value) * myDragSpeed;
            myDragPos = Input.mousePosition;
        }
        cam.position = myFocusObj.transform.position + myOffset;
    }
}

// 定点镜头：从 myOffset 处看着目标点
public class FixCameraController : MonoBehaviour
{
    public Vector3 myOffset = new Vector3(0, 10, -10);

    private Vector3 myTarget;

    public void SetTarget(Vector3 pos)
    {
        myTarget = pos;
    }

    void LateUpdate()
    {
        Transform cam = Camera.main.transform;
        cam.position = myTarget + myOffset;
        cam.rotation = Quaternion.LookRotation(-myOffset);
    }
}
