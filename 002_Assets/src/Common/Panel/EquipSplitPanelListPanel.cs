/*
 * Lists every unequipped equipment piece of the split panel as a toggle whose state mirrors the
 * shared selection. Toggles write through SetItemValue, and Refresh pushes the selection back into
 * the toggles. Init rebuilds the whole list on enable and after each split.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelListPanel : PlayerUIBase
{
    public EquipSplitPanel mySplitPanel;
    public Transform myEquipSlot;
    public GameObject myEquipItemPrefab;
    public Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// While false, toggle callbacks are ignored, so Refresh can set toggles without writing back
    /// to the selection.
    /// </summary>
    private bool myFireValueChanged = true;

    private void Awake()
    {
        mySplitPanel.myDetailPanel.OnSplitEquip += MyDetailPanel_OnSplitEquip;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mySplitPanel.myDetailPanel.OnSplitEquip -= MyDetailPanel_OnSplitEquip;
    }

    private void MyDetailPanel_OnSplitEquip()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    protected override void Init()
    {
        myItemDict.Clear();
        UIUtils.DestroyActivedChildren(myEquipSlot);
        foreach (var itemIndex in mySplitPanel.myAllItemList)
        {
            if (!MeManager.MainPlayer.Equips.ContainsValue(itemIndex))
            {
                ItemData itemData = MeManager.MainPlayer.GetItem(itemIndex);
                GameObject go = UIUtils.Instantiate(myEquipItemPrefab, myEquipSlot, false);
                go.GetComponent<EquipSplitPanelListPanelItem>().Init(itemData);
                Toggle toggle = go.GetComponent<Toggle>();
                if (mySplitPanel.mySelectedItemSet.Contains(itemIndex))
                {
                    // The toggle is set before its listener is added, so preselected items do not
                    // call SetItemValue again.
                    toggle.isOn = true;
                }

                toggle.onValueChanged.AddListener((value) => { onToggleValeChanged(value, itemData); });
                go.SetActive(true);
                myItemDict.Add(itemIndex, go);
            }
        }
    }

    /// <summary>
    /// Called after quick-select changes; rows not in the selection have their toggles turned off.
    /// </summary>
    public void Refresh()
    {
        myFireValueChanged = false;
        foreach (var item in myItemDict)
        {
            Toggle toggle = item.Value.GetComponent<Toggle>();
            toggle.isOn = mySplitPanel.mySelectedItemSet.Contains(item.Key);
        }

        myFireValueChanged = true;
    }

    private void onToggleValeChanged(bool value, ItemData itemData)
    {
        if (!myFireValueChanged)
        {
            return;
        }

        mySplitPanel.SetItemValue(itemData.ItemIndex, value);
    }
}
