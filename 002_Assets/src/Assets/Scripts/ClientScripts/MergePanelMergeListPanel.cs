/*
 * Builds one toggle row per merge formula, then filters and orders the rows by the item-type tab
 * picked in myGroup. Turning a row on tells MergePanel to show that item's details. The row
 * matching MergePanel.ItemId is turned on when rows are built or shown again.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MergePanelMergeListPanel : PlayerUIBase, IWindowHandler
{
    public MergePanel myPanel;
    public UIToggleGroup myGroup;
    public Transform mySlot;
    public GameObject myItemPrefab;

    /// <summary>
    /// Maps each formula's item id to its row, so the tab filter can reach every row without
    /// scanning the slot.
    /// </summary>
    Dictionary<int, GameObject> MergeItemDict = new Dictionary<int, GameObject>();

    void Awake()
    {
        myGroup.onToggleChanged += MyGroup_onToggleChanged;
        InstantiateItems();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myGroup.onToggleChanged -= MyGroup_onToggleChanged;
    }

    private void InstantiateItems()
    {
        var formulas = ItemMergeManager.Instance.GetAllFormula();
        // InstantiateItems is called only from Awake, so each formula key is added once to
        // MergeItemDict.
        UIUtils.DestroyActivedChildren(mySlot);
        foreach (var formula in formulas)
        {
            GameObject go = UIUtils.Instantiate(myItemPrefab, mySlot, false);
            MergeItemDict.Add(formula.Key, go);
            Toggle toggle = go.GetComponent<Toggle>();
            if (myPanel.ItemId == formula.Key)
            {
                toggle.isOn = true;
            }
            toggle.onValueChanged.AddListener((value) =>
            {
                // Only the on edge opens details, so rows switched off by the group or by the
                // filter do nothing here.
                if (value)
                {
                    myPanel.ShowDetailPanel(formula.Key);
                }
            });
        }
    }

    private void MyGroup_onToggleChanged(GameObject obj)
    {
        List<ItemType> types = obj.GetComponent<ItemTypesToggle>().myTypes;
        foreach (var pair in MergeItemDict)
        {
            ItemInfo info = ItemManager.Instance.GetInfo(pair.Key);
            // A tab whose types include ALL shows every row. Otherwise, rows of other types are
            // switched off before being hidden, so no hidden row stays selected.
            if (!types.Contains(ItemType.ALL) && !types.Contains(info.ItemType))
            {
                pair.Value.GetComponent<Toggle>().isOn = false;
                pair.Value.SetActive(false);
            }
            else
            {
                pair.Value.SetActive(true);
                if (myPanel.ItemId == pair.Key)
                {
                    pair.Value.GetComponent<Toggle>().isOn = true;
                }
                pair.Value.GetComponent<MergePanelMergeListItem>().Init(pair.Key);
                // Locked rows move to the end and mergeable ones to the front. The rest keep their
                // place, so the final order also depends on dictionary iteration order.
                if (FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, FunctionType.ItemMerge, pair.Key))
                {
                    pair.Value.transform.SetAsLastSibling();
                }
                else if (ItemMergeManager.Instance.CalcCanMergeAmout(MeManager.MainPlayer, pair.Key) > 0)
                {
                    pair.Value.transform.SetAsFirstSibling();
                }
            }
        }
    }

    public void OnOpen()
    {

    }

    public void OnClose()
    {
        // Switching every toggle off on close leaves no row selected the next time the list opens.
        mySlot.GetComponent<ToggleGroup>().SetAllTogglesOff(true);
    }
}
