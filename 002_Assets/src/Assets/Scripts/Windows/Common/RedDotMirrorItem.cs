/*
 * Red dot that mirrors another RedDotItemBase. It listens to that item's OnRedDotChanged and
 * refreshes itself on each change.
 */
using UnityEngine;

// 只用于子Item转发红点
public class RedDotMirrorItem : RedDotItemBase {
    public RedDotItemBase myMirrorItem;
    private void Awake()
    {
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged += MyMirrorItem_OnRedDotChanged;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged -= MyMirrorItem_OnRedDotChanged;
        }
    }

    /// <summary>
    /// Moves the subscription from the old source to the new one, then refreshes so the display
    /// matches at once; null clears the dot.
    /// </summary>
    public void SetMirror(RedDotItemBase redDotItem)
    {
        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged -= MyMirrorItem_OnRedDotChanged;
        }

        myMirrorItem = redDotItem;

        if (myMirrorItem != null)
        {
            myMirrorItem.OnRedDotChanged += MyMirrorItem_OnRedDotChanged;
        }

        Refresh();
    }

    private void MyMirrorItem_OnRedDotChanged(bool obj)
    {
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // Reads the source's cached IsShow, so the result is only as current as the source's last
        // Refresh.
        return myMirrorItem != null && myMirrorItem.IsShow;
    }
}
