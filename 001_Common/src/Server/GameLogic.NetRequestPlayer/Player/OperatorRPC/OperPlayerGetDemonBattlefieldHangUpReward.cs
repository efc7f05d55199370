/*
 * Sends the request with a null body. On error code 0 both the reward time and the refresh time
 * are set to the same local TimeManager time, not to a server value.
 */
using Common;
using System;

public class OperPlayerGetDemonBattlefieldHangUpReward
{
    public static void DoOperation(Action callback)
    {
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_GET_DEMON_BATTLEFIELD_HANG_UP_REWARD, null, (date, eData) =>
        {
            if (eData == 0)
            {
                long curTime = TimeManager.Instance.GetTime();
                MeManager.MainPlayer.LastDemonBattlefieldHangUpRewardTime = curTime;
                MeManager.MainPlayer.LastDemonBattlefieldHangUpRefreshTime = curTime;
            }
            if(callback != null)
            {
                callback();
            }
        });
    }
}
