/*
 * Decides whether the character upgrade red dot is shown. It is shown when the main player's level
 * has reached the level limit of their current jingjie, so an upgrade is due. Level, jingjie and
 * item-count changes each call Refresh to re-evaluate. The handlers are attached when the player
 * is set and detached in OnDestroy if a player still exists.
 */
using Common;
using UnityEngine;

public class CharacterPanelCanUpgradeRedDotItem : RedDotItemBase
{
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Item counts are watched as well, so the dot re-evaluates when materials change.
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
            MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    private void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // The limit is looked up for the player's current jingjie. For example, with a limit of 30
        // the dot shows at level 30 and not at level 29.
        PlayerJingjieInfo info = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie);
        if (MeManager.MainPlayer.Level == info.LevelLimit)
        {
            return true;
        }
        return false;
    }
}
