/*
 * Base red dot. Subclasses override ShowRedDot. Refresh caches the result in IsShow, toggles
 * myRedDotObj when assigned and raises OnRedDotChanged so parent dots can follow. It runs on every
 * player update.
 */
using System;
using UnityEngine;

public class RedDotItemBase : PlayerUIBase {
    public GameObject myRedDotObj;

    public event Action<bool> OnRedDotChanged;

    public bool IsShow { get; protected set; }

    virtual public bool ShowRedDot()
    {
        return false;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
    }

    virtual public void Refresh()
    {
        IsShow = ShowRedDot();
        if (myRedDotObj != null)
        {
            myRedDotObj.SetActive(IsShow);
        }

        OnRedDotChanged?.Invoke(IsShow);
    }
}
