/*
 * Keeps a stack of windows for switching between them, each opened through WindowManager in single
 * mode. Popup hides the current top window, brings the named window to the top and passes data to
 * its ISwitchableWindow parts. CloseLast closes the top window and reactivates the one below it.
 */
using System.Collections.Generic;
using UnityEngine;

// 窗口切换：切到新窗口时隐藏当前窗口，CloseLast 关掉最上面的并回到上一个
public class WindowSwitchManager
{
    public static WindowSwitchManager Instance = new WindowSwitchManager();

    private List<GameObject> myStack = new List<GameObject>();

    public GameObject Popup(string name, object data = null)
    {
        myStack.RemoveAll(go => go == null);
        if (myStack.Count > 0)
        {
            // If the named window is already on top, it is hidden here and then reactivated by
            // WindowManager's single-mode lookup.
            myStack[myStack.Count - 1].SetActive(false);
        }
        GameObject window = WindowManager.Instance.Popup(name, true);
        // Removing the window first moves an already stacked window to the top instead of listing
        // it twice.
        myStack.Remove(window);
        myStack.Add(window);
        foreach (ISwitchableWindow switchable in window.GetComponentsInChildren<ISwitchableWindow>())
        {
            switchable.SwitchTo(data);
        }
        return window;
    }

    public void CloseLast()
    {
        myStack.RemoveAll(go => go == null);
        if (myStack.Count == 0)
        {
            return;
        }
        WindowManager.Instance.Close(myStack[myStack.Count - 1]);
        myStack.RemoveAt(myStack.Count - 1);
        if (myStack.Count > 0)
        {
            myStack[myStack.Count - 1].SetActive(true);
        }
    }
}
