/*
 * Red dot for the demon battlefield hang-up reward. It shows once the function is unlocked and the
 * time elapsed since the last reward claim reaches ShowThresholdTime. It re-checks every second
 * while enabled and again on each player update or change to the last-reward time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageDemonBattlefieldCanGetRewardRedDotItem : RedDotItemBase
{
    /// <summary>
    /// 60 * 10 = 600, in the units returned by CalcTimeElapsed.
    /// </summary>
    private const float ShowThresholdTime = 60 * 10;

    private void OnEnable()
    {
        // Elapsed time grows without any event, so polling is the only way to notice the
        // threshold.
        StartCoroutine(AutoRefresh());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator AutoRefresh()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            Refresh();
        }
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnLastDemonBattlefieldHangUpRewardTimeUpdate += MainPlayer_OnLastDemonBattlefieldHangUpRewardTimeUpdate;
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLastDemonBattlefieldHangUpRewardTimeUpdate -= MainPlayer_OnLastDemonBattlefieldHangUpRewardTimeUpdate;
        }
    }

    private void MainPlayer_OnLastDemonBattlefieldHangUpRewardTimeUpdate()
    {
        Refresh();
    }

    public override bool ShowRedDot()
    {
        // A locked function never shows the dot, however much time has passed.
        if (Common.FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, Common.FunctionType.DemonBattlefield, 0))
        {
            return false;
        }

        if (Common.TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.LastDemonBattlefieldHangUpRewardTime) >= ShowThresholdTime)
        {
            return true;
        }
        return false;
    }
}
