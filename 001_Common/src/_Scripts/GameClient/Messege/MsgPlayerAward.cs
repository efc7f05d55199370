using GodNetClient.NetCore;
using Common;
public class MsgPlayerAward {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_AWARD</代码> 
    /// <代码>data is PlayerAwardMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerAward");
        // as gives null instead of throwing when the payload is another type.
        var awardMsg = data.data as PlayerAwardMsg;
        AwardManager.Instance.Award(awardMsg);
    }
}
