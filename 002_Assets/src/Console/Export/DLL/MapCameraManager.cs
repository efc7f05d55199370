/*
 * Switches between camera controller objects. myCameraTypes and myCameraControllers are parallel
 * lists matched by index. SetCameraType activates the controller at the type's index and
 * deactivates the rest; a type not in the list changes nothing. GetCurCameraController returns the
 * first active controller, or null. Instance is set only while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Common {
}

public class MapCameraManager : MonoBehaviour {
    public static MapCameraManager Instance;
    public enum CameraType {
        Follow, Free, Explore, Fix
    }
    public List<CameraType> myCameraTypes;
    public List<GameObject> myCameraControllers;
    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }
    public void SetCameraType(CameraType cType)
    {
        // Example: with types [Follow, Free], Free gives index 1, so only the second controller
        // stays active.
        var idx = myCameraTypes.IndexOf(cType);
        if (idx < 0) {
            return;
        }
        for (int i = 0; i < myCameraControllers.Count; i++) {
            if (i == idx) {
                myCameraControllers[i].SetActive(true);
            } else {
                myCameraControllers[i].SetActive(false);
            }
        }
    }
    public GameObject GetCurCameraController()
    {
        foreach (var item in myCameraControllers) {
            if (item.activeSelf) {
                return item;
            }
        }
        return null;
    }
}
