/*
 * Shows one owned skill item: its icon, name, level, rank text, experience line, property panel,
 * function description, and the red-dot and new-mark widgets for its kind and slot. Init stores
 * the index and slot and hides the whole panel when the index is not positive. For a positive
 * index, Init loads the item from the player and calls RefreshProp. Owning panels read Index,
 * SkillKind and Slot back after Init and wire the replace, level-up, confirm and take-off buttons
 * themselves.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelSkillDetailPanel : PlayerUIBase
{
    public ItemIconSkill myIcon;
    public Text myName;
    public MultiLanguageText myLevel;
    public Text myQualityText;
    public Text myExpText;
    public Slider myExpSlider;
    public Text myDescText;

    public SkillPanelPropPanel myPropPanel;
    public Button myReplaceBtn;
    public Button myLevelUpBtn;
    public Button myConfirmBtn;
    public Button myTakeOffBtn;

    [Header("红点")]
    public SkillPanelRedDotItem myRedDotItem;
    public SkillPanelCanLevelUpRedDotItem myCanLevelUpRedDotItem;
    public SkillPanelCanRankUpRedDotItem myCanRankUpRedDotItem;

    public ItemTypesNewMark myNewMarkItem;

    /// <summary>
    /// These fields are set by Init at runtime and are excluded from serialization; owning panels
    /// read them when a button is pressed.
    /// </summary>
    [NonSerialized]
    public int Index;
    [NonSerialized]
    public ItemType SkillKind;
    [NonSerialized]
    public int Slot;
    [NonSerialized]
    public ItemData SkillItem;

    private void OnLevelUpBtnClick()
    {
        // The skill panel opens on its level-up tab, with the shown item's Id as the tab
        // parameter.
        var switchData = new SkillPanelSwitchData()
        {
            ToggleType = CommonTabPanelToggle.CommonTabPanelToggleType.LevelUp,
            Param = SkillItem.Id
        };
        WindowSwitchManager.Instance.Popup(WindowName.SKILL_PANEL, switchData);
    }

    public void Init(int index, int slot)
    {
        Index = index;
        Slot = slot;
        // Any index of 0 or below hides the panel; CharacterPanelSkillPanel passes -1 to mean that
        // nothing is selected.
        gameObject.SetActive(index > 0);
        if (index > 0)
        {
            SkillItem = MeManager.MainPlayer.GetItem(index);
            // RefreshProp overwrites SkillKind again from SkillManager's info for the same item
            // id.
            SkillKind = SkillItem.Info.ItemType;
            RefreshProp();
        }
    }

    private void RefreshProp()
    {
        if (Index <= 0)
            return;
        var skillInfo = SkillManager.Instance.GetInfo(SkillItem.Id);
        SkillKind = skillInfo.ItemInfo.ItemType;
        var param = SkillItem.GetParam<ItemParamSkill>();
        myIcon.Init(SkillItem, true);
        // Only the name, level, quality and experience widgets are null-checked. myIcon,
        // myPropPanel, myDescText, the red dots and the new mark must be assigned.
        if (myName != null)
            myName.text = Formula.GetItemName(SkillItem.Id);
        if (myLevel != null)
            myLevel.Format(param.Level);
        if (myQualityText != null)
            myQualityText.text = Formula.GetItemRankText(param.Rank);
        // The requirement comes from the player skill level-up table at the item's current level.
        // The text shows 0 against it, for example 0/500, and the slider is set to 0.
        var levelUpExp = LevelExpManager.Instance.GetLevelUpExp(LevelExpManager.PLAYER_SKILL_LEVEL_UP_ID, param.Level);
        if (myExpText != null)
            myExpText.text = string.Format("{0}/{1}", 0, levelUpExp);
        if (myExpSlider != null)
            myExpSlider.value = 0;
        myPropPanel.Init(SkillItem.Id, param.Level, param.Rank, true);
        myDescText.text = Formula.GetSkillFunctionDesc(SkillItem.Id, param.Level, param.Rank);

        // The red dots are keyed by skill kind and slot, not by the particular item.
        myRedDotItem.SetSkillKind(SkillKind, Slot);
        myCanLevelUpRedDotItem.SetSkillKind(SkillKind, Slot);
        myCanRankUpRedDotItem.SetSkillKind(SkillKind, Slot);

        // The new mark watches a one-element type list holding only this kind.
        myNewMarkItem.SetTypes(new System.Collections.Generic.List<ItemType>() {SkillKind});
    }
}
