/*
 * Toggles report each change to the nearest UIToggleGroup above them. The group tracks the
 * selected toggle and raises an event only when one turns on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 开关：打开、关闭时告诉上层的 UIToggleGroup；myTarget（页签的页面）随开关显隐
public class UIToggle : Toggle
{
    public GameObject myTarget;

    void Awake()
    {
        onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(bool value)
    {
        if (myTarget != null)
        {
            myTarget.SetActive(value);
        }
        // Looked up on every change, so a toggle moved under another group reports there.
        UIToggleGroup group = GetComponentInParent<UIToggleGroup>();
        if (group != null)
        {
            group.Notify(gameObject, value);
        }
    }
}

// 一组 UIToggle：记着当前选中的那个，选中变化时发 onToggleChanged
public class UIToggleGroup : MonoBehaviour
{
    public ToggleGroup myGroup;

    public GameObject CurrentSelect { get; private set; }

    public event Action<GameObject> onToggleChanged;

    void Awake()
    {
        // 预制里开着的开关即当前选中
        CurrentSelect = GetComponentsInChildren<Toggle>(true).FirstOrDefault(t => t.isOn)?.gameObject;
    }

    public void Notify(GameObject toggle, bool isOn)
    {
        if (isOn)
        {
            CurrentSelect = toggle;
            onToggleChanged?.Invoke(toggle);
        }
        else if (CurrentSelect == toggle)
        {
            CurrentSelect = null;
        }
    }
}
