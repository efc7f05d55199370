/*
 * Represents one equipment slot as a toggle with an item icon. It remembers the slot position and
 * the item index worn there. Selecting the toggle raises OnSelected with this item, and
 * deselecting raises nothing. Init shows the worn item's icon, or id 0 when nothing is found, and
 * sets the icon's type display for the slot.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIToggle))]
[RequireComponent(typeof(ItemIconQuality))]
public class CharacterPanelEquipItem : PlayerUIBase
{
    public ItemIconQuality myItemIcon;
    private UIToggle myToggle;

    public event Action<CharacterPanelEquipItem> OnSelected;

    public EquipPos EquipPos { get; private set; }
    public int Index { get; private set; }

    private void Awake()
    {
        myToggle = GetComponent<UIToggle>();
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleValueChanged);
    }

    /// <summary>
    /// Toggle groups fire both off and on changes. Only the on change is forwarded, so listeners
    /// hear each selection once.
    /// </summary>
    private void OnToggleValueChanged(bool value)
    {
        if (!value)
        {
            return;
        }
        OnSelected?.Invoke(this);
    }

    public void Init(EquipPos equipPos, int index)
    {
        EquipPos = equipPos;
        Index = index;
        ItemData data = MeManager.MainPlayer.GetItem(index);
        myItemIcon.Init(data == null ? 0 : data.Id);
        // The type display receives each slot type the player's profession can equip, in order,
        // and the last qualifying type is the one that remains.
        foreach (ItemType item in EquipManager.Instance.GetCanEquipEquipTypes(equipPos))
        {
            if (EquipManager.Instance.CanEquip(MeManager.MainPlayer.Profession, item, equipPos) == 0)
            {
                myItemIcon.GetComponent<ItemTypeObj>().Init(item);
            }
        }
    }
}
