/*
 * Shows the character's equipped skill slots and the detail of the selected one. Refresh runs on
 * every enable. For each entry of SkillKinds it numbers the matching mySkillInfoList entries as
 * slots 0, 1, 2 and so on, and initialises each button with the item in that slot. A coroutine
 * then corrects the selection at end of frame and points the detail panel at the selected filled
 * slot, or hides the panel. Selecting an empty slot goes straight to the controller's change-skill
 * flow. The detail panel's replace and level-up buttons pass its kind, index and slot to the
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class CharacterPanelSkillPanel : PlayerUIBase
{
    /// <summary>
    /// The kinds are read from the sibling ItemTypesToggle component on each access.
    /// </summary>
    public List<ItemType> SkillKinds => GetComponent<ItemTypesToggle>().myTypes;

    public CharacterPanelController myController;
    public CharacterPanel myCharacterPanel;

    [System.Serializable]
    public struct SkillInfo
    {
        public CharacterPanelSkillItem Item;
        public ItemType SkillKind;
    }

    public UIToggleGroup myToggleGroup;
    public List<SkillInfo> mySkillInfoList;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;

    private void Awake()
    {
        mySkillDetailPanel.myReplaceBtn.onClick.AddListener(onReplaceBtnClick);
        mySkillDetailPanel.myLevelUpBtn.onClick.AddListener(onLevelUpBtnClick);
        foreach (var info in mySkillInfoList)
        {
            info.Item.OnSelected += Item_OnSelected;
        }
    }

    private void OnEnable()
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        foreach (var info in mySkillInfoList)
        {
            info.Item.OnSelected -= Item_OnSelected;
        }
    }

    private void Item_OnSelected(ItemType skillKind, int index, int slot)
    {
        // Index 0 marks an empty slot, so the controller is asked to fill it instead of showing
        // details.
        if (index == 0)
        {
            myController.ChangeSkill(skillKind, index, slot);
            return;
        }
        mySkillDetailPanel.Init(index, slot);
    }

    private void onLevelUpBtnClick()
    {
        myController.UpgradeSkill(mySkillDetailPanel.SkillKind, mySkillDetailPanel.Index, mySkillDetailPanel.Slot);
    }

    private void onReplaceBtnClick()
    {
        myController.ChangeSkill(mySkillDetailPanel.SkillKind, mySkillDetailPanel.Index, mySkillDetailPanel.Slot);
    }

    public void Refresh()
    {
        foreach (var type in SkillKinds)
        {
            // sIndex starts at -1 and is incremented before use, so slots are counted per kind in
            // list order. For list kinds [A, A, B], the two A entries are slots 0 and 1 and the B
            // entry is slot 0.
            int sIndex = -1;
            foreach (var info in mySkillInfoList)
            {
                if (type == info.SkillKind)
                {
                    sIndex++;
                    int skill = MeManager.MainPlayer.GetSkill(type, sIndex);
                    info.Item.Init(type, skill, sIndex);
                }
            }
        }

        // The correction pass waits for WaitForEndOfFrame, so it sees the toggle states as they
        // stand at the end of this frame.
        StartCoroutine(DelayRefresh());
    }

    private IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();

        // A selection left on an empty slot is cleared, so the steps below treat the panel as
        // having nothing selected.
        if ((myToggleGroup.CurrentSelect != null) && (myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillItem>().Index <= 0))
            myToggleGroup.myGroup.SetAllTogglesOff();

        foreach (var type in SkillKinds)
        {
            int sIndex = -1;
            foreach (var info in mySkillInfoList)
            {
                if (type == info.SkillKind)
                {
                    sIndex++;
                    if (info.Item.Index != 0)
                    {
                        // With nothing selected, the first filled slot in SkillKinds order is
                        // switched on. Later filled slots update the detail panel only if their
                        // toggle is already on.
                        if (myToggleGroup.CurrentSelect == null)
                            info.Item.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                        if (info.Item.GetComponent<UnityEngine.UI.Toggle>().isOn)
                        {
                            mySkillDetailPanel.Init(info.Item.Index, sIndex);
                        }
                    }
                }
            }
        }

        if (myToggleGroup.CurrentSelect == null)
        {
            // Passing -1 makes the detail panel hide itself.
            mySkillDetailPanel.Init(-1, 0);
        }
    }
}
