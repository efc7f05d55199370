/*
 * Lists one achievement per group and, while it exists, pops up the award dialog for awards whose
 * source is Achievement. Refresh picks each group's first entry not yet received, or the group's
 * last entry if all are received, then sorts the picks and rebuilds the rows. Refresh runs when
 * the window opens and on every task update until it closes.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementPanel : PlayerUIBase, IWindowHandler
{
    public Transform myAchievementSlot;

    public GameObject myAchievementPrefab;

    private void Awake()
    {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    /// <summary>
    /// Returns false for other sources, so the message is not claimed here.
    /// </summary>
    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != SourceOperate.Achievement)
        {
            return false;
        }
        WindowManager.Instance.Popup(WindowName.ITEM_AWARD_DIALOG).GetComponent<ItemAwardDialog>().Init(msg, null);
        return true;
    }

    public void Refresh()
    {
        var list = AchievementManager.Instance.GroupInfoDict;

        var state2InfoList = new List<(AchievementState state, AchievementInfo info)>();
        foreach (var group in list)
        {
            for (var i = 0; i < group.Value.Count; i++)
            {
                var state = group.Value[i].GetState(MeManager.MainPlayer);
                // E.g. states Received, Completed, Processing pick the Completed entry.
                if (i >= group.Value.Count - 1 || state != AchievementState.Received)
                {
                    state2InfoList.Add((state, group.Value[i]));
                    break;
                }
            }
        }

        // Sorts by AchievementType, then Completed entries ahead of others, then GroupId. E.g.
        // with the same type, x Completed and y not, in groups 3 and 7, the result is -1000 + (3 -
        // 7) = -1004, so x comes first. The tiers hold while GroupId gaps stay under 1000.
        state2InfoList.Sort((x, y) =>
        {
            var xFinished = (x.state == AchievementState.Completed);
            var yFinished = (y.state == AchievementState.Completed);
            return (x.info.AchievementType - y.info.AchievementType) * 10000
                    + Convert.ToInt32(yFinished) * 1000
                    - Convert.ToInt32(xFinished) * 1000
                    + (x.info.GroupId - y.info.GroupId);
        });

        UIUtils.DestroyActivedChildren(myAchievementSlot);
        foreach (var item in state2InfoList)
        {
            var itemObj = UIUtils.Instantiate(myAchievementPrefab, myAchievementSlot);
            var achievementItem = itemObj.GetComponent<AchievementPanelItem>();
            achievementItem.Init(item.info, this);
            itemObj.SetActive(true);
        }
    }

    public void OnOpen()
    {
        MyEventManager.OnTaskUpdate += Refresh;
        Refresh();
    }

    public void OnClose()
    {
        MyEventManager.OnTaskUpdate -= Refresh;
    }
}
