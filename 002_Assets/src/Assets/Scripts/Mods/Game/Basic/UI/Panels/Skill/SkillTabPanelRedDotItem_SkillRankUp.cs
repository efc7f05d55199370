/*
 * Shows a red dot when a tracked slot holds a skill below MaxRank and the player owns enough of
 * its pieces for the next rank. It refreshes on rank-up events for a tracked slot's item, on skill
 * changes of a tracked kind, and on every item count change. SetSkillKind replaces the inspector
 * list with a single entry, and OnDestroy removes the player subscriptions only while a main
 * player exists.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillPanelCanRankUpRedDotItem : RedDotItemBase {
    [System.Serializable]
    public class SkillInfo {
        public ItemType SkillKind;
        public int Slot;
    }

    public List<SkillInfo> mySkillInfoList;

    void Awake() {
        MyEventManager.OnSkillRankUp += MyEventManager_OnSkillRankUp;
    }

    protected override void HandlePlayerUpdate() {
        base.HandlePlayerUpdate();

        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData) {
        // Refreshes on every item count change, whatever the item id.
        Refresh();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        MyEventManager.OnSkillRankUp -= MyEventManager_OnSkillRankUp;

        if (MeManager.MainPlayer != null) {
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    /// <summary>
    /// index is an item index, and it matches when a tracked slot currently holds that item.
    /// </summary>
    void MyEventManager_OnSkillRankUp(int index) {
        foreach (var item in mySkillInfoList) {
            if (MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot) == index) {
                Refresh();
                break;
            }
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

    public override bool ShowRedDot() {
        foreach (var info in mySkillInfoList) {
            var index = MeManager.MainPlayer.GetSkill(info.SkillKind, info.Slot);
            // A slot index of 0 is treated as empty and skipped.
            if (index == 0) {
                continue;
            }

            var rank = MeManager.MainPlayer.GetItem(index).GetParam<ItemParamSkill>().Rank;
            if (rank >= Formula.MaxRank) {
                continue;
            }

            var nextRank = Formula.CalcPlayerSkillNextRank(rank);
            // Pieces are measured against the next rank's requirement: for example, 40 owned
            // against 40 required shows the dot.
            var rankInfo = SkillRankManager.Instance.GetInfo(nextRank);
            var item = MeManager.MainPlayer.GetItem(index);

            if (MeManager.MainPlayer.GetItemAmount(item.Id + SkillManager.SKILL_PIECE_OFFSET) >= rankInfo.Piece) {
                return true;
            }
        }
        return false;
    }
}
