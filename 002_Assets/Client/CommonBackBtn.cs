/*
 * Routes one button press to one of three actions, checked in order. It raises OnBack if the back
 * marker is shown, otherwise goes back through WindowSwitchManager if the return marker is shown,
 * otherwise closes this window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// 窗口的返回按钮：显示 myBackObj 时回到窗口里的上一级（OnBack），
// 显示 myReturnObj 时回到跳转前的窗口，都不显示时关闭窗口
[RequireComponent(typeof(Button))]
public class CommonBackBtn : MonoBehaviour
{
    public GameObject myBackObj;
    public GameObject myReturnObj;

    public event Action OnBack;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        if (myBackObj.activeSelf)
        {
            OnBack?.Invoke();
        }
        else if (myReturnObj.activeSelf)
        {
            // The marker is hidden before closing so a later press is not routed here again.
            myReturnObj.SetActive(false);
            WindowSwitchManager.Instance.CloseLast();
        }
        else
        {
            WindowManager.Instance.Close(gameObject);
        }
    }

    public void ShowBackObj()
    {
        myBackObj.SetActive(true);
    }

    public void HideBackObj()
    {
        myBackObj.SetActive(false);
    }

    public void ShowReturnObj()
    {
        myReturnObj.SetActive(true);
    }
}
