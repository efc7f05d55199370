/*
 * Provides static helpers for UI objects. It instantiates a prefab under a parent, or loads one by
 * resource path and passes the new instance to a callback. It also destroys a parent's children,
 * either all of them or only the active ones, and finds or adds a component.
 */
using System;
using UnityEngine;

// 界面常用操作
public static class UIUtils
{
    public static GameObject Instantiate(GameObject prefab, Transform parent, bool worldPositionStays = false)
    {
        return UnityEngine.Object.Instantiate(prefab, parent, worldPositionStays);
    }

    // 按资源路径加载预制并实例化到 parent 下，完成后回调
    public static void InstantiateAsync(string path, Transform parent, Action<GameObject> callback)
    {
        GameObject prefab = ResourceManager.Instance.LoadPrefab(path);
        // LoadPrefab returns synchronously, so the callback runs before this method returns. The
        // callback is never called when the path yields no prefab.
        if (prefab != null)
        {
            callback(Instantiate(prefab, parent, false));
        }
    }

    public static void DestroyChildren(this Transform parent)
    {
        foreach (Transform child in parent)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    // 只销毁激活的子节点，未激活的是留作模板的预制
    public static void DestroyActivedChildren(this Transform parent)
    {
        foreach (Transform child in parent)
        {
            // The test uses activeSelf, so a child that is active but sits under an inactive
            // parent still counts as active and is destroyed.
            if (child.gameObject.activeSelf)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    public static T GetOrAddComponent<T>(Component component) where T : Component
    {
        T result = component.GetComponent<T>();
        return result != null ? result : component.gameObject.AddComponent<T>();
    }
}
