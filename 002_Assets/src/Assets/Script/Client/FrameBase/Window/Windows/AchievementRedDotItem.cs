/*
 * Shows a red dot while any achievement is in the Completed state, rechecking on every task update
 * and on every OnRecordAchievementReward from the player.
 */
using Common;
using UnityEngine;
using UnityEngine.UIElements;

public class AchievementRedDotItem : RedDotItemBase
{
    private void Awake()
    {
        MyEventManager.OnTaskUpdate += MyEventManager_OnTaskUpdate;
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnRecordAchievementReward += MainPlayer_OnRecordAchievementReward;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // MainPlayer can be null at teardown, so the unsubscribe is guarded.
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnRecordAchievementReward -= MainPlayer_OnRecordAchievementReward;
        }
        MyEventManager.OnTaskUpdate -= MyEventManager_OnTaskUpdate;
    }

    private void MyEventManager_OnTaskUpdate()
    {
        Refresh();
    }

    private void MainPlayer_OnRecordAchievementReward(int obj)
    {
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // Stops at the first Completed achievement; an empty dictionary gives no dot.
        foreach (var info in AchievementManager.Instance.InfoDict)
        {
            var state = info.Value.GetState(MeManager.MainPlayer);
            if (state == AchievementState.Completed)
            {
                return true;
            }
        }
        return false;
    }
}
