/*
 * Lets the player choose which owned equipment to wear in one slot. Init records the slot and the
 * item index currently worn there, fills the list and detail panels, and sets the centre icon.
 * Selecting a list entry updates the centre icon and the detail panel and switches between the
 * confirm and take-off buttons. Both buttons send a wear or take-off operation and, once it
 * completes, send the controller back to the main view.
 */
using Common;
using UnityEngine;

public class CharacterPanelChangeEquipPanel : PlayerUIBase
{
    public CharacterPanelController myController;

    public ItemIconQuality myCenterItem;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;
    public CharacterPanelEquipListPanel myEquipListPanel;

    public int Index { get; private set; }
    public EquipPos EquipPos { get; private set; }

    private void Awake()
    {
        myEquipListPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
        myEquipDetailPanel.myConfirmBtn.onClick.AddListener(onConfirmBtnClick);
        myEquipDetailPanel.myTakeOffBtn.onClick.AddListener(onTakeOffBtnClick);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myEquipListPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        // The selected entry's item drives the centre icon and the detail panel. Take-off is
        // offered only when that item is the one already worn (its index equals Index), and
        // confirm is offered otherwise.
        ItemData itemData = obj.GetComponent<CharacterPanelEquipListPanelItem>().ItemData;
        myCenterItem.Init(itemData.Id);
        myEquipDetailPanel.Init(itemData.ItemIndex);
        myEquipDetailPanel.myTakeOffBtn.gameObject.SetActive(itemData.ItemIndex == Index);
        myEquipDetailPanel.myConfirmBtn.gameObject.SetActive(itemData.ItemIndex != Index);
        // The confirm button's condition receives whether the slot is empty (Index of 0).
        myEquipDetailPanel.myConfirmBtn.GetComponent<ConditionObj>().SetValue(Index == 0);
    }

    public void Init(EquipPos pos, int index)
    {
        Index = index;
        EquipPos = pos;
        // The list is filled before the detail panel. Because the list marks the worn item's
        // toggle as on, the selection handler may already run during this call.
        myEquipListPanel.Init(pos, index);
        myEquipDetailPanel.Init(index);
        //显示装备对应的部位
        ItemData curData = MeManager.MainPlayer.GetItem(index);
        // An empty slot has no item, so id 0 is passed to the centre icon.
        int id = curData == null ? 0 : curData.Id;
        myCenterItem.Init(id);
        // Every type the slot accepts is checked. Each type for which CanEquip returns 0 for the
        // player's profession is written to the icon's type display in turn, so the last
        // qualifying type is the one that stays.
        foreach (ItemType item in EquipManager.Instance.GetCanEquipEquipTypes(pos))
        {
            if (EquipManager.Instance.CanEquip(MeManager.MainPlayer.Profession, item, pos) == 0)
            {
                myCenterItem.GetComponent<ItemTypeObj>().Init(item);
            }
        }
    }

    private void onConfirmBtnClick()
    {
        CharacterPanelEquipListPanelItem selectedItem = myEquipListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipListPanelItem>();
        OperPlayerWearEquip.DoOperation(EquipPos, selectedItem.ItemData.ItemIndex, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }

    private void onTakeOffBtnClick()
    {
        CharacterPanelEquipListPanelItem selectedItem = myEquipListPanel.myToggleGroup.CurrentSelect.GetComponent<CharacterPanelEquipListPanelItem>();
        OperPlayerTakeOffEquip.DoOperation(EquipPos, () =>
        {
            myController.MyBackBtn_OnBack();
        });
    }
}
