/*
 * Builds the list of owned skills of one kind for the change-skill screen. RefreshSkillDict sorts
 * every owned skill-type item id into a bucket by the item type that SkillManager reports. Init
 * then orders the requested kind's bucket and rebuilds one toggle entry per item under
 * mySkillSlot, switching on the entry for the slot's current item. myItemDict maps item index to
 * entry object, so other panels can refresh a single entry.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelSkillListPanel : PlayerUIBase
{
    public UIToggleGroup myToggleGroup;
    public Transform mySkillSlot;
    public GameObject mySkillItemPrefab;
    public Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();

    private Dictionary<ItemType, List<int>> SkillKind2ClassId = new Dictionary<ItemType, List<int>>();

    private ItemType SkillKind;
    private int SkillIndex;
    private int Slot;
    
    private void RefreshSkillDict()
    {
        SkillKind2ClassId.Clear();

        // Every skill type gets an empty list first. The lookup in Init therefore finds a list
        // even when none are owned, and the Add at the indexer below needs the reported type to be
        // one of Const.SkillTypes.
        foreach (var type in Const.SkillTypes)
        {
            SkillKind2ClassId.Add(type, new List<int>());
        }

        var itemDict = MeManager.MainPlayer.FindItemsByType(Const.SkillTypes);
        foreach (var kv in itemDict)
        {
            var skillInfo = SkillManager.Instance.GetInfo(kv.Key);
            SkillKind2ClassId[skillInfo.ItemInfo.ItemType].Add(kv.Key);
        }
    }

    public void Init(ItemType skillKind, int skillIndex, int slot)
    {
        SkillKind = skillKind;
        SkillIndex = skillIndex;
        Slot = slot;
        RefreshSkillDict();

        var player = MeManager.MainPlayer;
        var list = SkillKind2ClassId[SkillKind];

        List<int> equipedSkills = new List<int>();
        // equipedSkills collects the item indices equipped in any slot of this kind, not only the
        // slot being changed.
        if (player.EquipedSkills.TryGetValue(skillKind, out var slots))
            equipedSkills.AddRange(slots.Values);

        list.Sort((x, y) =>
        {
            var item1 = player.GetItemById(x);
            var item2 = player.GetItemById(y);

            var skill1 = player.GetPlayerSkillData(x);
            var skill2 = player.GetPlayerSkillData(y);
            var order1 = equipedSkills.Contains(item1.ItemIndex);

            // The sort puts equipped items first, then higher rank, then higher level. Example:
            // both unequipped, x at rank 3 level 1 and y at rank 2 level 50 gives (2-3)*10000 +
            // (50-1) = -9951, so x comes first. The ordering holds only while level gaps stay
            // under 10000 and weighted rank gaps stay under the 1000000000 equipped weight.
            return (Convert.ToInt32(equipedSkills.Contains(item2.ItemIndex)) - Convert.ToInt32(order1)) * 1000000000
                 + (skill2.Rank - skill1.Rank) * 10000 + (skill2.Level - skill1.Level);
        });

        // Old entries and their dictionary keys are cleared before the rebuild; without this, Add
        // would throw on an item index already present.
        UIUtils.DestroyActivedChildren(mySkillSlot);
        myItemDict.Clear();

        foreach (var classId in list)
        {
            var go = UIUtils.Instantiate(mySkillItemPrefab, mySkillSlot);
            var itemData = MeManager.MainPlayer.GetItemById(classId);
            go.GetComponent<CharacterPanelSkillListPanelItem>().Init(SkillKind, Slot, itemData);
            go.SetActive(true);
            if (itemData.ItemIndex == skillIndex)
                go.GetComponent<Toggle>().isOn = true;
            // Add throws if two items in the list share an ItemIndex.
            myItemDict.Add(itemData.ItemIndex, go);
        }
    }
}
