/*
 * Shows the equipment chosen for splitting as a grid of slots, with one quick-select button per
 * rank and the split button. It redraws from the split panel's selection on each
 * OnSelectedItemChanged and turns quick-select clicks into whole-rank selections. After a split
 * completes, it clears the selection, reloads the items, and raises OnSplitEquip so the list panel
 * rebuilds. Split rewards are shown through HandleAward.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelDetailPanel : PlayerUIBase
{
    public EquipSplitPanel mySplitPanel;
    public MultiLanguageText mySelectedCountText;
    public Transform myItemSlot;
    public GameObject myItemPrefab;
    /// <summary>
    /// Minimum number of slots; any not taken by a selected item are filled with placeholders.
    /// </summary>
    public int myDefaultItemCount = 8;

    public List<EquipSplitPanelDetailPanelQuickSelectItem> myQuickSelectedItems;
    public Button mySplitBtn;
    #region 属性

    public event Action OnSplitEquip;
    public EquipSplitPanelListPanel myListPanel => mySplitPanel.myListPanel;

    #endregion

    private void Awake()
    {
        mySplitBtn.onClick.AddListener(onSplitBtnClick);
        mySplitPanel.OnSelectedItemChanged += Refresh;
        for (int i = 0; i < myQuickSelectedItems.Count; i++)
        {
            // The loop index is the rank, so the button at position i selects rank i. Copying it
            // into a local keeps each handler bound to its own rank.
            int rank = i;
            myQuickSelectedItems[i].OnSelectedTypeChanged += (type) =>
                EquipSplitPanelDetailPanel_OnSelectedTypeChanged(type, rank);
        }

        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mySplitPanel.OnSelectedItemChanged -= Refresh;
        for (int i = 0; i < myQuickSelectedItems.Count; i++)
        {
            int rank = i;
            myQuickSelectedItems[i].OnSelectedTypeChanged -= (type) =>
                EquipSplitPanelDetailPanel_OnSelectedTypeChanged(type, rank);
        }

        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    private void EquipSplitPanelDetailPanel_OnSelectedTypeChanged(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType
            type,
        int rank)
    {
        switch (type)
        {
            // Part has no case because the quick-select button only ever produces All or None.
            case EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.None:
                mySplitPanel.SetItemValueByRank(rank, false);
                break;
            case EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.All:
                mySplitPanel.SetItemValueByRank(rank, true);
                break;
        }

        // List toggles are synced after the selection change so they match the new set.
        mySplitPanel.myListPanel.Refresh();
        Refresh();
    }

    private bool HandleAward(PlayerAwardMsg msg)
    {
        // Claims only awards from item splits and opens the award dialog with their item list.
        if (msg.SourceData.SourceOperate != SourceOperate.ItemSplit)
        {
            return false;
        }

        WindowManager.Instance.Popup(WindowName.ITEM_AWARD_DIALOG)
          .GetComponent<ItemAwardDialog>()
          .Init(msg.DataList, LanguageManager.Instance.GetText(key: "EquipSplitPanel.split_success"));
        return true;
    }

    protected override void Init()
    {
        base.Init();
        Refresh();
    }

    private void onSplitBtnClick()
    {
        Dictionary<int, int> items = new Dictionary<int, int>();
        foreach (int index in mySplitPanel.mySelectedItemList)
        {
            // Each selected index is sent with quantity 1, one entry per equipment piece.
            items.Add(index, 1);
        }

        if (items.Count == 0)
        {
            BroadcastManager.Instance.SystemMsg(
                LanguageManager.Instance.GetText(key: "EquipSplitPanel.materials_empty"));
            return;
        }

        OperPlayerItemSplit.DoOperation(items, ec =>
        {
            // Clearing first keeps the indices of split items out of the selection. RefreshItem
            // then rebuilds the item and rank lists, and this panel and the list panel (through
            // OnSplitEquip) redraw from them.
            mySplitPanel.ClearSelectedItem();
            mySplitPanel.RefreshItem();
            Refresh();
            OnSplitEquip?.Invoke();
        });
    }

    public void Refresh()
    {
        mySelectedCountText.Format(mySplitPanel.mySelectedItemList.Count);
        UIUtils.DestroyActivedChildren(myItemSlot);
        foreach (int itemIndex in mySplitPanel.mySelectedItemList)
        {
            GameObject go = UIUtils.Instantiate(myItemPrefab, myItemSlot, false);
            go.SetActive(true);
            go.GetComponent<PlayerSubmitItem>().Init(itemIndex, 1);
            go.GetComponent<Button>().onClick.AddListener(mySplitPanel.ShowListPanel);
        }

        // Pads to myDefaultItemCount with index 0 placeholders. For example, 3 selected with a
        // default of 8 gives 3 items and 5 placeholders, while 10 selected gives 10 items and
        // none.
        for (int i = mySplitPanel.mySelectedItemList.Count; i < myDefaultItemCount; i++)
        {
            GameObject go = UIUtils.Instantiate(myItemPrefab, myItemSlot, false);
            go.SetActive(true);
            go.GetComponent<PlayerSubmitItem>().Init(0, 1);
            go.GetComponent<Button>().onClick.AddListener(mySplitPanel.ShowListPanel);
        }

        Dictionary<int, int> rank2Selected = new Dictionary<int, int>();
        foreach (int itemIndex in mySplitPanel.mySelectedItemList)
        {
            ItemData itemData = MeManager.MainPlayer.GetItem(itemIndex);
            if (!rank2Selected.ContainsKey(itemData.Info.Rank))
            {
                rank2Selected.Add(itemData.Info.Rank, 1);
            }
            else
            {
                rank2Selected[itemData.Info.Rank]++;
            }
        }

        for (int i = 0; i < myQuickSelectedItems.Count; i++)
        {
            // Ranks with no unequipped items leave their button as it was. Otherwise, 0 selected
            // gives None, all of the rank gives All, and anything between gives Part; 2 of 5 is
            // Part.
            if (mySplitPanel.myRank2IndexListDict.ContainsKey(i))
            {
                if (!rank2Selected.TryGetValue(i, out int count) || count == 0)
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.None);
                }
                else if (count >= mySplitPanel.myRank2IndexListDict[i].Count)
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.All);
                }
                else
                {
                    myQuickSelectedItems[i].Init(EquipSplitPanelDetailPanelQuickSelectItem.SelectedType.Part);
                }
            }
        }
    }
}
