/*
 * Red dot shown when any of its child dots would show. It refreshes whenever a child raises
 * OnRedDotChanged.
 */
using System.Collections.Generic;
using UnityEngine;

// 可以有多个红点子Item
public class RedDotMultiItem : RedDotItemBase {
    public List<RedDotItemBase> myItems;

    /// <summary>
    /// Runs on component reset in the editor. It fills myItems with the other red-dot components on
    /// the same object, skipping RedDotMultiItem components so this one does not include itself.
    /// </summary>
    private void Reset()
    {
        myItems = new List<RedDotItemBase>();
        foreach (var item in GetComponents<RedDotItemBase>())
        {
            if (item is RedDotMultiItem)
            {
                continue;
            }
            myItems.Add(item);
        }
    }

    private void Awake()
    {
        foreach (var item in myItems)
        {
            item.OnRedDotChanged += Go_OnRedDotChanged;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        foreach (var item in myItems)
        {
            item.OnRedDotChanged -= Go_OnRedDotChanged;
        }
    }

    private void Go_OnRedDotChanged(bool obj)
    {
        Refresh();
    }

    /// <summary>
    /// Calls each child's ShowRedDot live instead of reading IsShow; an empty list yields false.
    /// </summary>
    public override bool ShowRedDot()
    {
        foreach (var item in myItems)
        {
            if (item.ShowRedDot())
            {
                return true;
            }
        }
        return false;
    }
}
