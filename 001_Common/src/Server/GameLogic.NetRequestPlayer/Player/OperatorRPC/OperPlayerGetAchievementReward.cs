/*
 * Claims an achievement reward by id. It records the claim on the main player only on error code
 * 0; the callback runs regardless and is not told the outcome.
 */
using System;
using Common;

public class OperPlayerGetAchievementReward
{
    public static void DoOperation(int achievementId, Action callback)
    {
        IntData request = new IntData();
        request.Val = achievementId;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, request, (date, eData) =>
        {
            if (eData == 0)
            {
                MeManager.MainPlayer.RecordAchievementReward(achievementId);
            }
            if(callback != null)
            {
                callback();
            }
        });
    }
}
