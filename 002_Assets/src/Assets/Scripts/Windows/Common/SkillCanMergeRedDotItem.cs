/*
 * Red dot for skill pieces that can be merged into a skill the player lacks. Init narrows it to
 * one piece id; with no id, every skill-piece item the player holds is checked. It refreshes when
 * a skill-type item's count changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillCanMergeRedDotItem : RedDotItemBase {
    /// <summary>
    /// Keys are skill-piece item ids; values are not read here.
    /// </summary>
    private Dictionary<int, List<int>> myItems = new Dictionary<int, List<int>>();
    private int myItemId;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    public void Init(int itemId)
    {
        myItemId = itemId;
        myItems.Clear();
        // Tracks only this piece; the null value is never used.
        myItems.Add(itemId, null);
        Refresh();
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, Common.AwardSourceData sourceData)
    {
        // The event's index is used to read the item and decide whether it is a skill type.
        var itemData = MeManager.MainPlayer.GetItem(index);
        if (Common.Const.SkillTypes.Contains(itemData.Info.ItemType))
        {
            Refresh();
        }
    }

    public override bool ShowRedDot()
    {
        // myItemId 0 means no Init call: the whole set of held pieces is fetched on each check.
        if (myItemId == 0)
        {
            myItems = MeManager.MainPlayer.FindItemsByType(Common.Const.SkillPieceTypes);
        }
        foreach (var pair in myItems)
        {
            // Skill id is piece id minus SKILL_PIECE_OFFSET, e.g. offset plus 5 maps to skill 5.
            int id = pair.Key - Common.SkillManager.SKILL_PIECE_OFFSET;
            if (!MeManager.MainPlayer.HasItem(id, 1))
            {
                Common.ItemInfo itemInfo = Common.ItemManager.Instance.GetInfo(id);
                Common.SkillRankInfo skillRankInfo = Common.SkillRankManager.Instance.GetInfo(itemInfo.Rank);
                // Mergeable when the held pieces reach the Piece count of the skill's rank.
                if (MeManager.MainPlayer.GetItemAmount(pair.Key) >= skillRankInfo.Piece)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
