/*
 * Tilts this object by an extra rotation that depends on the parent entity's height. The tilt
 * blends from myLandEuler at the world's land height to myFlyEuler at its fly height. Both heights
 * come from the map's MyWorld info. The tilt is reapplied whenever the parent MyTransform reports
 * a position or rotation change. Start returns without subscribing when the map root, map or world
 * is missing.
 */
using UnityEngine;

/// <summary>
/// 不同高度抬起的角度不同
/// </summary>
public class HeadUpOnMap : MonoBehaviour
{
    public Vector3 myLandEuler;
    public Vector3 myFlyEuler;

    // 地面高度
    private float myLandHeight;
    // 最高飞行高度
    private float myFlyHeight;
    // 实时的角色高度
    private float myHeight;

    // 上层节点
    private MyTransform myTransform;

    private void Start()
    {
        if (MapRoot.Instance == null)
        {
            return;
        }
        
        var map = MapRoot.Instance.myMap;
        if (map == null)
        {
            return;
        }
        
        var world = map.GetComponent<MyWorld>();
        if (world == null)
        {
            return;
        }

        myLandHeight = world.Info.LandHeight;
        myFlyHeight = world.Info.FlyHeight;

        myTransform = GetComponentInParent<MyTransform>();
        myTransform.OnRotUpdated += MyTransform_OnRotUpdated;
        myTransform.OnPosUpdated += MyTransform_OnPosUpdated;

        UpdateRot();
    }

    private void OnDestroy()
    {
        if (myTransform != null)
        {
            myTransform.OnRotUpdated -= MyTransform_OnRotUpdated;
            myTransform.OnPosUpdated -= MyTransform_OnPosUpdated;
        }
    }

    private void MyTransform_OnPosUpdated(MyTransform ts)
    {
        // myHeight holds the clamped height, so positions outside the land-to-fly range still
        // recompute on every move even though the result does not change.
        if (myHeight == ts.Position.y)
        {
            return;
        }

        UpdateRot();
    }

    private void MyTransform_OnRotUpdated(MyTransform ts)
    {
        UpdateRot();
    }

    private void UpdateRot()
    {
        myHeight = Mathf.Clamp(myTransform.Position.y, myLandHeight, myFlyHeight);

        // For example, land 0, fly 10 and height 2.5 give a ratio of 0.25, a quarter of the way
        // from the land tilt to the fly tilt.
        float ratio = (myHeight - myLandHeight) / (myFlyHeight - myLandHeight);
        var additionalRot = Quaternion.Lerp(Quaternion.Euler(myLandEuler), Quaternion.Euler(myFlyEuler), ratio);

        // The tilt is composed with the parent's local rotation and written as this object's world
        // rotation.
        transform.rotation = additionalRot * myTransform.Rotation;
    }
}
