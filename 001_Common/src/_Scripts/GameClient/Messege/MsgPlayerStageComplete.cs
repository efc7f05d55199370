/*
 * Counts a stage clear by raising the player's count for that stage id by one, for example from 2
 * to 3. For a demon battlefield stage it also resets the hang-up refresh time to now and records
 * the stage's layer.
 */
using GodNetClient.NetCore;
using Common;
public class MsgPlayerStageComplete {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_STAGE_COMPLETE</代码> 
    /// <代码>data is IntData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerStageComplete");
        var intData = data.data as IntData;
        MeManager.MainPlayer.SetStageCount(intData.Val, MeManager.MainPlayer.GetStageCount(intData.Val) + 1);
        // For other stage kinds the as-cast gives null, which skips the block below.
        var info = StageManager.Instance.GetInfo(intData.Val).PartInfo as StagePartInfoDemonBattlefield;
        if (info != null)
        {
            // 以防不同步，在通关关卡时发送同步一下
            MeManager.MainPlayer.LastDemonBattlefieldHangUpRefreshTime = TimeManager.Instance.GetTime();
            MeManager.MainPlayer.DemonBattlefieldLayer = info.Layer;
        }
    }
}
