using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏销毁 </备注>
/// </summary>
public class MsgGameDestroy
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_DESTROY</代码> 
    /// <代码>data is LongData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameDestroy");
        LongData msg = (LongData)data.data;
        // Only a destroy whose id matches the current game's container clears it; one for another
        // game is ignored.
        if (MeManager.MainGame == null || MeManager.MainGame.Container == null || msg.Val != MeManager.MainGame.Container.Id)
        {
            return;
        }
        MeManager.Instance.Game = null;
    }
}
