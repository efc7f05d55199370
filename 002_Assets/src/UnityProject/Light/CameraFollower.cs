/*
 * Parallax: moves the object along x by myThreshold times the main camera's offset from
 * myCameraCenterX, measured from its start position; offset 10 at 0.5 gives 5.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour 
{
    [Tooltip("1:无穷远(相对摄像机不动) 0:标准距离(绝对坐标不动） <0:近处（移动的快于摄像机）")]
    public float myThreshold = 1;

    [Tooltip("当摄像机在什么位置时，该物件在默认位置")]
    public float myCameraCenterX;

    Vector3 myCenterPos;

	void Start () 
	{
		myCenterPos = transform.position;
	}
	
	void LateUpdate () 
	{
        var camPos = Camera.main.transform.position;

        var deltaX = camPos.x - myCameraCenterX;
        transform.position = myCenterPos + Vector3.right * (deltaX * myThreshold);
	}
}
