using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏回合消息 </备注>
/// </summary>
public class MsgGameRound
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_ROUND</代码> 
    /// <代码>data is GameRoundMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameRound");
        GameRoundMsg msg = (GameRoundMsg)data.data;
        // The round message is passed unchanged to the main game.
        MeManager.MainGame.HandleRoundMsg(msg);
    }
}
