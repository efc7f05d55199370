/*
 * Decides whether the equipment-split red dot is shown. For each equipment type, the worn item's
 * rank is compared with the other owned items of that type. The dot shows when some lower-ranked
 * item has a level above 1 or at least one refine, or when five or more lower-ranked items are
 * owned. It re-evaluates on item splits, equip changes, and count changes of equipment items.
 * Those handlers are removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EquipSplitPanelRedDotItem : RedDotItemBase
{
    private const int ShowRedDotWhenEquipRankLowerThanMe = 5;

    private void Awake()
    {
        MyEventManager.OnItemSplit += MyEventManager_OnItemSplit;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
        }
        MyEventManager.OnItemSplit -= MyEventManager_OnItemSplit;
    }

    private void MyEventManager_OnItemSplit()
    {
        Refresh();
    }

    private void MainPlayer_OnEquipUpdate(EquipPos pos, int index)
    {
        Refresh();
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Items that have no equipment info are ignored, and so are equipment items whose type is
        // not in Const.EquipTypes, so other item changes do not trigger a refresh.
        EquipInfo info = EquipManager.Instance.GetInfo(id);
        if (info == null)
        {
            return;
        }
        if (Const.EquipTypes.Contains(info.ItemInfo.ItemType))
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        bool showRedDot = false;
        foreach (ItemType itemType in Const.EquipTypes)
        {
            EquipTypeInfo typeInfo = EquipManager.Instance.GetTypeInfo(itemType);
            Dictionary<int, List<int>> itemDict = MeManager.MainPlayer.FindItemsByType(itemType);
            // A type with nothing worn in its position ends the whole check with false, even if an
            // earlier type was already examined.
            if (!MeManager.MainPlayer.Equips.TryGetValue(typeInfo.EquipPos, out var equipIndex))
            {
                return false;
            }
            int rank = MeManager.MainPlayer.GetItem(equipIndex).Info.Rank;
            int lowerRankCount = 0;
            foreach (KeyValuePair<int, List<int>> kv in itemDict)
            {
                foreach (int itemIndex in kv.Value)
                {
                    // The worn item is skipped, so only spare copies are compared against its
                    // rank.
                    if (itemIndex != equipIndex)
                    {
                        ItemData itemData = MeManager.MainPlayer.GetItem(itemIndex);
                        if (itemData.Info.Rank < rank)
                        {
                            lowerRankCount++;
                            ItemParamEquip param = itemData.GetParam<ItemParamEquip>();
                            // A leveled or refined lower-rank item is enough on its own. The break
                            // leaves only the inner list loop, and the check after the loops then
                            // ends the search.
                            if (param.Level > 1 || param.GetRefineTimes() > 0)
                            {
                                showRedDot = true;
                                break;
                            }
                        }
                    }
                }
            }
            // Without such an item, the count decides. For example, five plain level-1 items
            // ranked below the worn one turn the dot on, while four do not.
            if (showRedDot || lowerRankCount >= ShowRedDotWhenEquipRankLowerThanMe)
            {
                showRedDot = true;
                break;
            }
        }
        return showRedDot;
    }
}
