using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏数值修改 </备注>
/// </summary>
public class MsgGameModifactionRun
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_MODIFACTION_RUN</代码> 
    /// <代码>data is EcModifaction</代码>
    public static void OnMessage(NetMessage data)
    {
        // Checked before the cast; without a main game the message is dropped.
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameModifactionRun while MainGame == null");
            return;
        }
        EcModifaction msg = (EcModifaction)data.data;
        // Applies the server-sent modification to the game container.
        MeManager.MainGame.Container.RunModifaction(msg);
    }
}
