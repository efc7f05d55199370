/*
 * Shows a red dot when a tracked slot is empty and the player owns more items of that skill kind
 * than are already placed in slots. It refreshes on count changes of items whose type is a skill
 * type matching a tracked kind, and on skill changes of a tracked kind. SetSkillKind replaces the
 * inspector list with a single entry.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class SkillPanelRedDotItem : RedDotItemBase {
    [System.Serializable]
    public class SkillInfo {
        public ItemType SkillKind;
        public int Slot;
    }

    public List<SkillInfo> mySkillInfoList;

    protected override void HandlePlayerUpdate() {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        if (MeManager.MainPlayer != null) {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
        }
    }

    void MainPlayer_OnSkillUpdate(ItemType skillKind, int slot, int fromIndex, int toIndex) {
        foreach (var info in mySkillInfoList) {
            if (info.SkillKind == skillKind) {
                Refresh();
                break;
            }
        }
    }

    public void SetSkillKind(ItemType skillKind, int slot) {
        mySkillInfoList = new List<SkillInfo>() {
            new SkillInfo() { SkillKind = skillKind , Slot = slot}
        };
        Refresh();
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData) {
        var item = ItemManager.Instance.GetInfo(id);
        // Only items whose type is one of Const.SkillTypes can affect the dot.
        if (Const.SkillTypes.Contains(item.ItemType)) {
            foreach (var tabInfo in mySkillInfoList) {
                if (tabInfo.SkillKind == item.ItemType) {
                    Refresh();
                    break;
                }
            }
        }
    }

    public override bool ShowRedDot() {
        foreach (var tabInfo in mySkillInfoList) {
            var ids = MeManager.MainPlayer.FindItemsByType(tabInfo.SkillKind);
            if (MeManager.MainPlayer.GetSkill(tabInfo.SkillKind, tabInfo.Slot) == 0) {
                var usedCount = MeManager.MainPlayer.GetSkillItems(tabInfo.SkillKind).Count;
                // For example, 3 owned items of the kind with 2 in use leave 1 spare, so an empty
                // slot shows the dot.
                if (ids.Count - usedCount > 0) {
                    return true;
                }
            }
        }
        return false;
    }
}
