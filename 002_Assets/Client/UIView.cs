/*
 * Provides the base class for UI scripts, and a view that shows or hides itself by toggling its
 * GameObject.
 */
using UnityEngine;

// 界面脚本的基类
public class UIBase : MonoBehaviour
{
}

// 可显示、隐藏的界面
public class UIView : UIBase
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
