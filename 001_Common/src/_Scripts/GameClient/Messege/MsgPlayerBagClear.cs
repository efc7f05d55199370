using GodNetClient.NetCore;
using Common;
public class MsgPlayerBagClear {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_BAG_CLEAR</代码> 
    /// <代码>data is NetMessage</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerBagClear");
        // The payload is not read; the message alone clears the bag.
        MeManager.MainPlayer.ClearBatItem();
    }
}
