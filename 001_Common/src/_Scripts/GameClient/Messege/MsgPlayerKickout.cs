using GodNetClient.NetCore;
using Common;
public class MsgPlayerKickout {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_KICKOUT</代码> 
    /// <代码>data is NetMessage</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerKickout");
        // No payload is read; a kick from the server means local logout.
        MeManager.Instance.Logout();
    }
}
