/*
 * Shows a red dot when a tracked slot holds a skill below the jingjie level cap and the player
 * owns enough ganwu for its next level. It refreshes on skill level-up events for a tracked slot's
 * item, on skill changes of a tracked kind, and on changes to the ganwu count. SetSkillKind
 * replaces the inspector list with a single entry. Player event subscriptions are added in
 * HandlePlayerUpdate and removed in OnDestroy only while a main player exists.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class SkillPanelCanLevelUpRedDotItem : RedDotItemBase {
    [System.Serializable]
    public class SkillInfo {
        public ItemType SkillKind;
        public int Slot;
    }

    public List<SkillInfo> mySkillInfoList;

    void Awake() {
        // A static event subscribed in Awake and removed in OnDestroy.
        MyEventManager.OnSkillLevelUp += MyEventManager_OnSkillLevelUp;
    }

    protected override void HandlePlayerUpdate() {
        base.HandlePlayerUpdate();

        MeManager.MainPlayer.OnSkillUpdate += MainPlayer_OnSkillUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData) {
        // Only changes to the ganwu count can affect this dot, so other items are ignored.
        if (id == Const.GanwuId) {
            Refresh();
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        if (MeManager.MainPlayer != null) {
            MeManager.MainPlayer.OnSkillUpdate -= MainPlayer_OnSkillUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }

        MyEventManager.OnSkillLevelUp -= MyEventManager_OnSkillLevelUp;
    }
    /// <summary>
    /// index is an item index, and it matches when a tracked slot currently holds that item.
    /// </summary>
    void MyEventManager_OnSkillLevelUp(int index) {
        foreach (var item in mySkillInfoList) {
            if (MeManager.MainPlayer.GetSkill(item.SkillKind, item.Slot) == index) {
                Refresh();
                break;
            }
        }
    }

    void MainPlayer_OnSkillUpdate(ItemType skillKind, int slot, int fromIndex, int toIndex) {
        foreach (var info in mySkillInfoList) {
            // Matches on skill kind alone, so a change in any slot of that kind refreshes the dot.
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

            var jingjiInfo = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie);
            var level = MeManager.MainPlayer.GetItem(index).GetParam<ItemParamSkill>().Level;

            // Uses the same jingjie cap check as the level-up panel.
            if (level >= jingjiInfo.SkillLevelLimit) {
                continue;
            }

            var myGanwu = MeManager.MainPlayer.GetItemAmount(Const.GanwuId);
            var maxExp = LevelExpManager.Instance.GetLevelUpExp((int)Domain.Level, level);

            // Uses the same cost comparison as the level-up panel: for example, 80 ganwu against
            // 100 shows no dot for this slot.
            if (myGanwu >= maxExp) {
                return true;
            }
        }
        return false;
    }
}
