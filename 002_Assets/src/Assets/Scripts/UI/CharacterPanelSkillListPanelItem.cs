/*
 * Acts as one entry in the skill list. It shows the item's icon, an equipped mask when the item
 * sits in the panel's slot, a red dot, and a new mark driven by ItemNewMarkManager. It registers
 * with the manager in Start and unregisters on destroy, checking that the manager still exists.
 * During an update pass, BeforeNewCollectionUpdate, OnNewCollectionUpdate and
 * AfterNewCollectionUpdate reset, collect and then apply the flag. Clicking the entry removes the
 * item's new status.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterPanelSkillListPanelItem : PlayerUIBase, IItemNewMark, IPointerClickHandler
{
    public ItemIconSkill myIcon;
    public GameObject myNewMark;
    public GameObject myRedDot;

    public ItemData ItemData { get; private set; }
    private ItemType SkillKind;
    private int Slot;
    private bool myShowNewMark;

    protected override void Start()
    {
        base.Start();
        ItemNewMarkManager.Instance.Register(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (ItemNewMarkManager.Instance != null)
            ItemNewMarkManager.Instance.UnRegister(this);
    }

    public void Refresh()
    {
        myIcon.Init(ItemData, true);
    }

    public void Init(ItemType skillKind, int slot, ItemData itemData)
    {
        SkillKind = skillKind;
        Slot = slot;
        ItemData = itemData;
        myIcon.Init(itemData, true);
        // GetSkill returns the item index held in the given kind and slot, which is compared with
        // this item's index for the equipped mask.
        int equipedSkill = MeManager.MainPlayer.GetSkill(skillKind, slot);
        myIcon.SetEquipedMaskVisible(itemData.ItemIndex == equipedSkill);
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);

        bool isEquiped = false;
        // Every slot of this kind is scanned, so an item equipped in some other slot also counts
        // as equipped.
        for (int i = 0; i < Formula.CalcPlayerSkillSlotsCount(skillKind); i++)
        {
            if (MeManager.MainPlayer.GetSkill(skillKind, i) == itemData.ItemIndex)
            {
                isEquiped = true;
                break;
            }
        }
        // The red dot shows only when the panel's slot is empty and this item is in no slot of the
        // kind.
        myRedDot.SetActive(equipedSkill == 0 && !isEquiped);
    }

    public void BeforeNewCollectionUpdate()
    {
        // The flag is cleared before each pass, so a mark from an earlier pass does not linger.
        myShowNewMark = false;
    }

    public void OnNewCollectionUpdate(int index, ItemInfo info)
    {
        // Once an index in the pass matches this item, the flag stays set for the rest of the
        // pass.
        if (myShowNewMark)
            return;
        if (ItemData.ItemIndex == index)
            myShowNewMark = true;
    }

    public void AfterNewCollectionUpdate()
    {
        myNewMark.SetActive(myShowNewMark);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ItemData != null)
        {
            ItemNewMarkManager.Instance.RemoveNewItem(ItemData.ItemIndex);
        }
    }
}
