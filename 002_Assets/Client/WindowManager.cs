/*
 * Opens windows by loading prefabs from Resources under UI/ and instantiating them under this
 * object. Each window is tagged with a PopupWindow that records its name, which lets a single-mode
 * open find and reuse it. Popup calls OnOpen on every IWindowHandler in the new window after
 * creating it, and Close calls OnClose before destroying the window. Awake sets the static
 * Instance and subscribes MessageDialog.Popup to system broadcasts; OnDestroy undoes both.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

// 弹出窗口的标记，记着窗口名
public class PopupWindow : MonoBehaviour
{
    public string myName;
}

// 窗口管理：按窗口名加载 Resources/UI 下的预制，实例化到自己（界面根节点）下
public class WindowManager : MonoBehaviour
{
    public static WindowManager Instance;

    public const string PATH = "UI/";

    private List<PopupWindow> myWindows = new List<PopupWindow>();

    void Awake()
    {
        Instance = this;
        BroadcastManager.Instance.OnSystemMsg += MessageDialog.Popup;
    }

    void OnDestroy()
    {
        Instance = null;
        BroadcastManager.Instance.OnSystemMsg -= MessageDialog.Popup;
    }

    // single：同名窗口已打开时置顶返回它，不再开新的
    public GameObject Popup(string name, bool single = false)
    {
        // Destroyed windows compare equal to null under Unity's equality operator, so pruning them
        // first keeps Find from reading a dead entry.
        myWindows.RemoveAll(w => w == null);
        PopupWindow window = single ? myWindows.Find(w => w.myName == name) : null;
        if (window != null)
        {
            window.gameObject.SetActive(true);
            window.transform.SetAsLastSibling();
            return window.gameObject;
        }

        GameObject prefab = Resources.Load<GameObject>(PATH + name);
        if (prefab == null)
        {
            LogUtils.Error("window not found: " + name);
            return null;
        }
        GameObject go = Instantiate(prefab, transform, false);
        go.name = name;
        window = go.AddComponent<PopupWindow>();
        window.myName = name;
        myWindows.Add(window);
        foreach (IWindowHandler handler in go.GetComponentsInChildren<IWindowHandler>())
        {
            handler.OnOpen();
        }
        return go;
    }

    // 关闭 go 所在的窗口
    public void Close(GameObject go)
    {
        // Searches upward from go, so a button deep inside a window closes the whole window. When
        // no PopupWindow lies above go, go itself is closed.
        PopupWindow window = go.GetComponentInParent<PopupWindow>();
        GameObject root = window != null ? window.gameObject : go;
        foreach (IWindowHandler handler in root.GetComponentsInChildren<IWindowHandler>())
        {
            handler.OnClose();
        }
        myWindows.Remove(window);
        root.SetActive(false);
        Destroy(root);
    }
}
