/*
 * Acts as one equip-slot button in the character skill panel. Init stores kind, item index and
 * slot, and shows that item's icon with a quality derived from its rank, or an icon with id 0 when
 * the player has no item at the index. When the button's Toggle turns on, it raises OnSelected
 * with kind, index and slot. Turning the Toggle off raises nothing.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIToggle))]
[RequireComponent(typeof(ItemIconQuality))]
public class CharacterPanelSkillItem : PlayerUIBase
{
    public ItemIconQuality myItemIcon;
    public int Index { get; private set; }
    public ItemType SkillKind { get; private set; }
    public int Slot { get; private set; }

    private UIToggle myToggle;

    public event Action<ItemType, int, int> OnSelected;

    private void Awake()
    {
        myToggle = GetComponent<UIToggle>();
        // The listener is attached to the Unity Toggle component on the same object, not to
        // UIToggle.
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleValueChanged);
    }
    
    private void OnToggleValueChanged(bool value)
    {
        if (!value)
            return;
        OnSelected?.Invoke(SkillKind, Index, Slot);
    }    
    
    public void Init(ItemType skillKind, int index, int slot)
    {
        Index = index;
        SkillKind = skillKind;
        Slot = slot;
        var itemData = MeManager.MainPlayer.GetItem(index);
        if (itemData == null)
        {
            myItemIcon.Init(0);
        }
        else
        {
            ItemParamSkill skillParam =  itemData.GetParam<ItemParamSkill>();
            // Quality is passed as a function of the captured skillParam's Rank, so the icon
            // computes it from that rank itself.
            myItemIcon.Init(itemData.Id, () => Formula.Rank2Quality(skillParam.Rank));
        }
        myItemIcon.GetComponent<ItemTypeObj>().Init(skillKind);
    }
}
