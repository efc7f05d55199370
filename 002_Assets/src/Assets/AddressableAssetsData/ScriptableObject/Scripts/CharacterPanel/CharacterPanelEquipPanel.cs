/*
 * Shows the character's equipment slots and passes slot choices and detail-panel button clicks to
 * the controller. Refresh writes the player's equipped index for each position into the slot
 * views. At the end of the frame it then fixes the toggle selection and points the detail panel at
 * the selected slot. Selecting a slot whose index is 0 calls ChangeEquip directly. Any other slot
 * opens the detail panel, and that panel's replace and level-up buttons then act on the position
 * and index it holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelEquipPanel : PlayerUIBase
{
    public UIToggleGroup myToggleGroup ;
    public List<EquipInfo> myEquipInfoList;
    public CharacterPanelController myController;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;
    /// <summary>
    /// Binds one slot view to its equipment position and to the two red dot items that are handed
    /// to the detail panel when this slot is shown.
    /// </summary>
    [System.Serializable]
    public struct EquipInfo
    {
        public CharacterPanelEquipItem Item;
        public Common.EquipPos EquipPos;
        public RedDotItemBase ReplaceRedDotItem;
        public RedDotItemBase UpgradeRedDotItem;
    }

    void Awake()
    {
        myEquipDetailPanel.myReplaceBtn.onClick.AddListener(onReplaceBtnClick);
        myEquipDetailPanel.myLevelUpBtn.onClick.AddListener(onLevelUpBtnClick);
        foreach (var item in myEquipInfoList)
        {
            // The foreach variable is fresh on each iteration, so every handler passes its own
            // slot's EquipInfo rather than the last one.
            item.Item.OnSelected += (obj) =>
            {
                Item_OnSelected(item);
            };
        }
    }

    void OnEnable()
    {
        Refresh();
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        foreach (var item in myEquipInfoList)
        {
            item.Item.OnSelected -= (obj) =>
            {
                Item_OnSelected(item);
            };
        }
    }

    private void Item_OnSelected(EquipInfo info)
    {
        if (info.Item.Index == 0)
        {
            myController.ChangeEquip(info.EquipPos, info.Item.Index);
        }
        else
        {
            myEquipDetailPanel.Init(info.Item.Index, info.ReplaceRedDotItem, info.UpgradeRedDotItem);
        }
    }
    
    private void onLevelUpBtnClick()
    {
        myController.UpgradeEquip(myEquipDetailPanel.EquipPos, myEquipDetailPanel.Index);
    }
    
    private void onReplaceBtnClick()
    {
        myController.ChangeEquip(myEquipDetailPanel.EquipPos, myEquipDetailPanel.Index);
    }

    public void Refresh()
    {
        foreach (var item in myEquipInfoList)
        {
            // When Equips has no entry for the position, idx stays at 0, so that slot is
            // initialised with index 0.
            MeManager.MainPlayer.Equips.TryGetValue(item.EquipPos, out var idx);
            item.Item.Init(item.EquipPos, idx);
        }

        StartCoroutine(DelayRefresh());
    }
    
    private IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();
        
        // A selection left on a slot whose index is 0 or less is cleared first, so that the loop
        // below can pick a slot that holds an item.
        if (myToggleGroup.CurrentSelect != null && myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipItem>().Index <= 0)
        {
            myToggleGroup.myGroup.SetAllTogglesOff(true);
        }
        
        foreach (var item in myEquipInfoList)
        {
            if (item.Item.Index != 0)
            {
                if (myToggleGroup.CurrentSelect == null)
                {
                    item.Item.GetComponent<Toggle>().isOn = true;
                }
                
                if (item.Item.GetComponent<Toggle>().isOn)
                {
                    myEquipDetailPanel.Init(item.Item.Index, item.ReplaceRedDotItem, item.UpgradeRedDotItem);
                }
            }
        }

        // When no slot ends up selected, the detail panel is given index -1 and no red dots.
        if (myToggleGroup.CurrentSelect == null)
        {
            myEquipDetailPanel.Init(-1, null, null);
        }
    }
}
