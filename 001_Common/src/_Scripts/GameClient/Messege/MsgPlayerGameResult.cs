/*
 * Stores the game result on MeManager while a main game exists; otherwise it is logged and
 * discarded. MsgGameStart clears this field when a new game starts.
 */
using GodNetClient.NetCore;
using Common;
public class MsgPlayerGameResult {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_GAME_RESULT</代码> 
    /// <代码>data is GameResultMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameResult");
        // The as-cast yields null for other payload types, and that null is what gets stored.
        var msg = data.data as GameResultMsg;
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameEntityAdd while MainGame == null");
            return;
        }
        MeManager.Instance.GameResult = msg;
    }
}
