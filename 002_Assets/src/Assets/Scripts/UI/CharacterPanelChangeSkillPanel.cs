/*
 * Runs the screen for changing the skill in one equip slot. Init stores the skill kind, the index
 * of the item now in the slot and the slot number, then fills the list panel, the detail panel and
 * the centre icon. Choosing a list entry points the centre icon and detail panel at that item and
 * shows either the take-off button or the confirm button. Confirm and take-off send an equip or
 * take-off operation for the stored kind and slot, and their callbacks leave through the
 * controller's back action. Player skill updates refresh the list entry of the item that left the
 * slot.
 */
using Common;
using UnityEngine;

public class CharacterPanelChangeSkillPanel : PlayerUIBase
{
    public CharacterPanelController myController;
    public int Index { get; private set; }
    public ItemType SkillKind { get; private set; }
    public int Slot { get; private set; }

    public ItemIconQuality myCenterItem;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;
    public CharacterPanelSkillListPanel mySkillListPanel;

    private void Awake()
    {
        mySkillListPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
        mySkillDetailPanel.myConfirmBtn.onClick.AddListener(onConfirmBtnClick);
        mySkillDetailPanel.myTakeOffBtn.onClick.AddListener(onTakeOffBtnClick);
        MeManager.MainPlayer.OnSkillUpdate += OnSkillUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mySkillListPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
        MeManager.MainPlayer.OnSkillUpdate -= OnSkillUpdate;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        var data = obj.GetComponent<CharacterPanelSkillListPanelItem>().ItemData;
        var param = data.GetParam<ItemParamSkill>();
        myCenterItem.Init(data.Id, () => Formula.Rank2Quality(param.Rank));
        // The detail panel hides itself for an item index that is not positive and otherwise shows
        // the chosen item.
        mySkillDetailPanel.Init(data.ItemIndex, Slot);
        // Exactly one of the two buttons is visible: take-off when the chosen entry is the item
        // already in this slot, confirm for any other entry.
        mySkillDetailPanel.myTakeOffBtn.gameObject.SetActive(data.ItemIndex == Index);
        mySkillDetailPanel.myConfirmBtn.gameObject.SetActive(!(data.ItemIndex == Index));
        // ConditionObj receives whether the slot is empty at the moment (Index 0).
        mySkillDetailPanel.myConfirmBtn.GetComponent<ConditionObj>().SetValue(Index == 0);
    }

    public void Init(ItemType skillKind, int index, int slot)
    {
        SkillKind = skillKind;
        Index = index;
        Slot = slot;

        mySkillListPanel.Init(skillKind, index, slot);
        mySkillDetailPanel.Init(index, slot);
        var itemData = MeManager.MainPlayer.GetItem(index);
        // When the player has no item at this index, the centre icon is given id 0.
        var id = itemData == null ? 0 : itemData.Id;
        myCenterItem.Init(id);
        myCenterItem.GetComponent<ItemTypeObj>().Init(skillKind);
    }

    private void onConfirmBtnClick()
    {
        // The toggle group's current selection supplies the item index that is equipped into Slot.
        var item = mySkillListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillListPanelItem>();
        OperPlayerEquipSkill.DoOperation(SkillKind, Slot, item.ItemData.ItemIndex, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void onTakeOffBtnClick()
    {
        var item = mySkillListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelSkillListPanelItem>();
        OperPlayerTakeOffSkill.DoOperation(SkillKind, Slot, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void OnSkillUpdate(ItemType skillKind, int slot, int fromIndex, int toIndex)
    {
        // A fromIndex of 0 is skipped. Any other value must be a key in myItemDict, because the
        // indexer throws for a missing key.
        if (fromIndex != 0)
        {
            mySkillListPanel.myItemDict[fromIndex].GetComponent<CharacterPanelSkillListPanelItem>().Refresh();
        }
    }
}
