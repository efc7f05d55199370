/*
 * Holds the shared state of the equipment split screen: the player's unequipped equipment, the
 * current selection, and an index from rank to items. The list panel and detail panel both change
 * this state through SetItemValue and SetItemValueByRank, and they listen to OnSelectedItemChanged
 * to redraw. RefreshItem rebuilds the item list each time the panel is enabled and after a split.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;
    public CommonBackBtn myBackBtn;
    public EquipSplitPanelListPanel myListPanel;
    public EquipSplitPanelDetailPanel myDetailPanel;

    public List<int> myAllItemList = new List<int>();
    /// <summary>
    /// The list keeps selection order for display, and the set gives quick membership tests.
    /// SetItemValue keeps both holding the same indices.
    /// </summary>
    public List<int> mySelectedItemList = new List<int>();
    public HashSet<int> mySelectedItemSet = new HashSet<int>();

    /// <summary>
    /// Maps each rank to the item indices of that rank among unequipped equipment; it is filled
    /// alongside myAllItemList.
    /// </summary>
    public Dictionary<int, List<int>> myRank2IndexListDict = new Dictionary<int, List<int>>();

    #region 属性

    public event Action OnSelectedItemChanged;

    #endregion

    private void Awake()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnEnable()
    {
        myTabPanel.myListBtn.onClick.AddListener(ShowListPanel);
        myBackBtn.OnBack += MyBackBtn_OnBack;
        RefreshItem();
    }

    private void OnDisable()
    {
        myTabPanel.myListBtn.onClick.RemoveListener(ShowListPanel);
        myBackBtn.OnBack -= MyBackBtn_OnBack;
    }

    public void ClearSelectedItem()
    {
        mySelectedItemList.Clear();
        mySelectedItemSet.Clear();
    }

    public void RefreshItem()
    {
        Player player = MeManager.MainPlayer;
        Dictionary<int, List<int>> all = MeManager.MainPlayer.FindItemsByType(Const.EquipTypes);
        myAllItemList.Clear();
        myRank2IndexListDict.Clear();
        foreach (var pair in all)
        {
            foreach (var itemIndex in pair.Value)
            {
                // Items whose index is among the equipped values are left out, so worn gear never
                // appears for splitting.
                if (!MeManager.MainPlayer.Equips.ContainsValue(itemIndex))
                {
                    myAllItemList.Add(itemIndex);
                    ItemData data = MeManager.MainPlayer.GetItem(itemIndex);
                    Utils.AddToDictList(myRank2IndexListDict, data.Info.Rank, data.ItemIndex);
                }
            }
        }

        myAllItemList.Sort((int x, int y) =>
        {
            ItemData xItem = player.GetItem(x);
            ItemData yItem = player.GetItem(y);
            ItemParamEquip xParam = xItem.GetParam<ItemParamEquip>();
            ItemParamEquip yParam = yItem.GetParam<ItemParamEquip>();
            // The weighted sum orders by rank, then upgrade level, refine times and level, all
            // descending. For example, ranks 2 for x and 3 for y give 10000000, placing the rank 3
            // item first. Lower keys decide only when their differences stay below the next
            // weight.
            return (yItem.Info.Rank - xItem.Info.Rank) * 10000000 +
                   (yParam.UpgradeLevel - xParam.UpgradeLevel) * 100000 +
                   (yParam.GetRefineTimes() - xParam.GetRefineTimes()) * 1000 + (yParam.Level - xParam.Level);
        });
    }

    public void SetItemValue(int index, bool selected, bool notify = true)
    {
        if (selected)
        {
            // Selecting an item already in the set, or unselecting one not in it, changes nothing,
            // but listeners are still notified when asked.
            if (!mySelectedItemSet.Contains(index))
            {
                mySelectedItemList.Add(index);
                mySelectedItemSet.Add(index);
            }
        }
        else
        {
            if (mySelectedItemSet.Contains(index))
            {
                mySelectedItemList.Remove(index);
                mySelectedItemSet.Remove(index);
            }
        }

        if (notify)
        {
            OnSelectedItemChanged?.Invoke();
        }
    }

    public void SetItemValueByRank(int rank, bool selected)
    {
        // An unknown rank returns without notifying.
        if (!myRank2IndexListDict.TryGetValue(rank, out var list))
        {
            return;
        }

        foreach (var itemIndex in list)
        {
            // Notification is held back per item so listeners redraw once for the whole rank.
            SetItemValue(itemIndex, selected, false);
        }

        OnSelectedItemChanged?.Invoke();
    }

    private void MyBackBtn_OnBack()
    {
        HideListPanel();
    }

    public void ShowListPanel()
    {
        myTabPanel.gameObject.SetActive(false);
        myListPanel.gameObject.SetActive(true);
        myBackBtn.ShowBackObj();
    }

    public void HideListPanel()
    {
        myTabPanel.gameObject.SetActive(true);
        myListPanel.gameObject.SetActive(false);
        myBackBtn.HideBackObj();
    }
}
