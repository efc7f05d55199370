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
        bool flag = false;
        foreach (ItemType item in Const.EquipTypes)
        {
            EquipTypeInfo iTypeInfo = EquipManager.Instance.GetTypeInfo(item);
            Dictionary<int, List<int>> dictionary = MeManager.MainPlayer.FindItemsByType(item);
            if (!MeManager.MainPlayer.Equips.TryGetValue(iTypeInfo.EquipPos, out var value))
            {
                return false;
            }
            int rank = MeManager.MainPlayer.GetItem(value).Info.Rank;
            int num = 0;
            foreach (KeyValuePair<int, List<int>> item2 in dictionary)
            {
                foreach (int item3 in item2.Value)
                {
                    if (item3 != value)
                    {
                        ItemData item4 = MeManager.MainPlayer.GetItem(item3);
                        if (item4.Info.Rank < rank)
                        {
                            num++;
                            ItemParamEquip param = item4.GetParam<ItemParamEquip>();
                            if (param.Level > 1 || param.GetRefineTimes() > 0)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                }
            }
            if (flag || num >= 5)
            {
                flag = true;
                break;
            }
        }
        return flag;
    }
}
