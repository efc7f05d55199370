/*
 * Builds the scrollable list of owned equipment that could go into one slot. It gathers every
 * owned item of the slot's accepted types and sorts them with the worn item first. It instantiates
 * an entry for each item the player's profession can wear and pre-selects the entry whose index
 * matches the one passed in. myItemDict maps item index to its entry object and is rebuilt on
 * every Init.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class CharacterPanelEquipListPanel : PlayerUIBase
{
    public Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();
    public Transform myEquipSlot;
    public UIToggleGroup myToggleGroup;
    public GameObject myEquipItemPrefab;
    EquipPos EquipPos;

    public void Init(EquipPos pos, int index)
    {
        EquipPos = pos;
        Player player = MeManager.MainPlayer;
        myEquipSlot.DestroyActivedChildren();

        // The position of the worn item is read here, but the sort below checks whether each item
        // is worn in any slot through ContainsValue.
        player.Equips.TryGetValue(EquipPos, out int currentIndex);
        myItemDict.Clear();
        List<ItemType> canEquipTypes = EquipManager.Instance.GetCanEquipEquipTypes(EquipPos);
        //筛选出类型对应的装备
        Dictionary<int, List<int>> dict =
            MeManager.MainPlayer.FindItemsByType(canEquipTypes);
        List<int> listIndex = new List<int>();
        foreach (var item in dict)
        {
            listIndex.AddRange(item.Value);
        }
        // The comparator sorts descending on a weighted sum of differences. The keys, in order,
        // are worn first, then higher rank, upgrade level, refine times and level. Each weight
        // outranks the keys after it only while their differences stay inside the gap. For
        // example, a worn item compared with an unworn one scores -1000000000, so it sorts first
        // whatever its other keys.
        listIndex.Sort((x, y) =>
        {
            ItemData aItem = player.GetItem(x);
            ItemData bItem = player.GetItem(y);
            ItemParamEquip aParam = aItem.GetParam<ItemParamEquip>();
            ItemParamEquip bParam = bItem.GetParam<ItemParamEquip>();
            bool aEquiped = player.Equips.ContainsValue(x);
            int result = (Convert.ToInt32(player.Equips.ContainsValue(y)) - Convert.ToInt32(aEquiped)) * 1000000000 +
              (bItem.Info.Rank - aItem.Info.Rank) * 10000000 +
              (bParam.UpgradeLevel - aParam.UpgradeLevel) * 100000 +
              (bParam.GetRefineTimes() - aParam.GetRefineTimes()) * 1000 +
              (bParam.Level - aParam.Level);
            return result;
        });
        foreach (int item in listIndex)
        {
            ItemData data = MeManager.MainPlayer.GetItem(item);
            EquipInfo info = EquipManager.Instance.GetInfo(data.Info.ClassId);
            // Items of an accepted type can still be unwearable for the player's profession, and
            // these get no entry.
            if (EquipManager.Instance.CanEquip(MeManager.MainPlayer.Profession, info.ItemInfo.ItemType, pos) != 0)
            {
                continue;
            }
            GameObject obj = UIUtils.Instantiate(myEquipItemPrefab, myEquipSlot, false);
            obj.GetComponent<CharacterPanelEquipListPanelItem>().Init(data, EquipPos);
            obj.SetActive(true);
            // Setting isOn selects the entry and so fires the toggle group's change event for it.
            if (item == index)
            {
                obj.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            }
            myItemDict.Add(item, obj);
        }
    }
}
