/*
 * Tracks which item indices became new for the current player and pushes the whole set to every
 * registered mark whenever it changes. Each mark receives a Before call, then one call per new
 * item still present, then an After call. The set is emptied whenever the player changes.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

// 显示“新物品”标记的界面
public interface IItemNewMark
{
    void BeforeNewCollectionUpdate();

    void OnNewCollectionUpdate(int index, ItemInfo info);

    void AfterNewCollectionUpdate();
}

// 新物品标记：记下新得到的物品，逐个告诉登记过的标记；点看过的物品 RemoveNewItem
public class ItemNewMarkManager : PlayerUIBase
{
    public static ItemNewMarkManager Instance;

    private HashSet<int> myNewItems = new HashSet<int>();
    private List<IItemNewMark> myMarks = new List<IItemNewMark>();
    private Player myPlayer;

    void Awake()
    {
        Instance = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Instance = null;
        if (myPlayer != null)
        {
            myPlayer.OnItemCountUpdate -= Player_OnItemCountUpdate;
        }
    }

    protected override void HandlePlayerUpdate()
    {
        if (myPlayer != null)
        {
            myPlayer.OnItemCountUpdate -= Player_OnItemCountUpdate;
        }
        myPlayer = MeManager.MainPlayer;
        myPlayer.OnItemCountUpdate += Player_OnItemCountUpdate;
        myNewItems.Clear();
        UpdateAll();
    }

    private void Player_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // An item going from zero to some count is new, and one whose count drops to zero leaves
        // the set. Other changes, or removing an index that was not new, return without notifying.
        // Example: 0→3 adds, 3→5 returns, 5→0 removes and notifies.
        if (preCount == 0 && count > 0)
        {
            myNewItems.Add(index);
        }
        else if (count > 0 || !myNewItems.Remove(index))
        {
            return;
        }
        UpdateAll();
    }

    public void Register(IItemNewMark mark)
    {
        myMarks.Add(mark);
        TriggerUpdateAddition(mark);
    }

    public void UnRegister(IItemNewMark mark)
    {
        myMarks.Remove(mark);
    }

    public void RemoveNewItem(int index)
    {
        if (myNewItems.Remove(index))
        {
            UpdateAll();
        }
    }

    public void TriggerUpdateAddition(IItemNewMark mark)
    {
        mark.BeforeNewCollectionUpdate();
        foreach (int index in myNewItems)
        {
            // Indices that no longer hold an item are skipped.
            ItemData item = myPlayer.GetItem(index);
            if (item != null)
            {
                mark.OnNewCollectionUpdate(index, item.Info);
            }
        }
        mark.AfterNewCollectionUpdate();
    }

    private void UpdateAll()
    {
        // Iterates a copy so a mark may register or unregister during its callback.
        foreach (IItemNewMark mark in myMarks.ToArray())
        {
            TriggerUpdateAddition(mark);
        }
    }
}

// 某几类物品有新的时显示 myNewObj（功法等）
public class ItemTypesNewMark : EquipNewMark
{
}
