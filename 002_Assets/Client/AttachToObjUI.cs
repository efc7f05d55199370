/*
 * Every LateUpdate, places this object at the target's position plus offset. The base class
 * converts that point to screen space with the main camera, while the 3D subclass leaves it in
 * world space.
 */
using UnityEngine;

// 跟着场景物体走的屏幕界面（名字条、菜单），myOffset 是世界坐标偏移
public class AttachToObjUI : MonoBehaviour
{
    public GameObject myAttachObject;
    public Vector2 myOffset;

    void LateUpdate()
    {
        if (myAttachObject != null)
        {
            transform.position = ToPosition(myAttachObject.transform.position + (Vector3)myOffset);
        }
    }

    protected virtual Vector3 ToPosition(Vector3 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }
}

// 跟着场景物体走的场景里的界面
public class AttachToObject3dUI : AttachToObjUI
{
    protected override Vector3 ToPosition(Vector3 world)
    {
        return world;
    }
}
