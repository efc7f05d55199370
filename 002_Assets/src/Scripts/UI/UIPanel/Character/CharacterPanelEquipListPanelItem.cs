/*
 * One entry in the equipment choice list. It shows the item icon, a red dot that marks a possible
 * improvement and a "new" mark. It takes part in the ItemNewMarkManager batch protocol: it
 * registers in Start, unregisters in OnDestroy, and answers the Before, On and After update calls
 * to decide whether its item is new. Clicking the entry clears the item's new status.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterPanelEquipListPanelItem : PlayerUIBase, IItemNewMark, IPointerClickHandler
{
    public ItemIconEquip myIcon;
    public GameObject myNewMark;
    public GameObject myRedDotItem;
    EquipPos EquipPos;

    public ItemData ItemData;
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
        {
            ItemNewMarkManager.Instance.UnRegister(this);
        }
    }

    public void Init(ItemData itemData, EquipPos pos)
    {
        ItemData = itemData;
        EquipPos = pos;
        myIcon.Init(itemData, true);
        // Asks the manager to push this entry's current new state right away, instead of waiting
        // for the next collection update.
        ItemNewMarkManager.Instance.TriggerUpdateAddition(this);

        // The red dot appears when the slot is empty or when the worn item's rank is lower than
        // this item's. An equal or higher worn rank hides it, so the worn item itself never shows
        // one.
        if (MeManager.MainPlayer.Equips.TryGetValue(pos, out int index))
        {
            if (MeManager.MainPlayer.GetItem(index).Info.Rank < itemData.Info.Rank)
            {
                myRedDotItem.SetActive(true);
            }
            else
            {
                myRedDotItem.SetActive(false);
            }
        }
        else
        {
            myRedDotItem.SetActive(true);
        }
    }

    public void Refresh()
    {
        myIcon.Init(ItemData, true);
    }

    /// <summary>
    /// Clearing the flag at the start of each batch means the mark reflects only the latest update.
    /// </summary>
    public void BeforeNewCollectionUpdate()
    {
        myShowNewMark = false;
    }

    public void OnNewCollectionUpdate(int index, ItemInfo info)
    {
        // Once any reported index matches this item, later reports in the same batch cannot clear
        // it.
        if (myShowNewMark)
        {
            return;
        }
        if (ItemData.ItemIndex == index)
        {
            myShowNewMark = true;
        }
    }

    public void AfterNewCollectionUpdate()
    {
        // The mark is applied once per batch, after all indices have been reported.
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
