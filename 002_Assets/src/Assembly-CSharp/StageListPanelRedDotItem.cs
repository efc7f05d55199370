/*
 * A red dot that stays visible while the configured stage has never been cleared. It rechecks
 * whenever that stage's clear count changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class StageListPanelRedDotItem : RedDotItemBase
{
    [Tooltip("该关卡未挑战时显示红点")]
    public int myStageId;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // Subscribed once the base has handled the player, and removed in OnDestroy if a player
        // still exists.
        MeManager.MainPlayer.OnStageCountUpdate += MainPlayer_OnStageCountUpdate;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnStageCountUpdate -= MainPlayer_OnStageCountUpdate;
        }
    }
    void MainPlayer_OnStageCountUpdate(int stageId, int count)
    {
        // Updates for other stages are ignored.
        if (stageId == myStageId)
        {
            Refresh();
        }
    }
    public override bool ShowRedDot()
    {
        if (MeManager.MainPlayer.GetStageCount(myStageId) == 0)
        {
            return true;
        }
        return false;
    }
}
