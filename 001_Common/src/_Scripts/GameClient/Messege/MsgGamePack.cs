using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏打包消息 </备注>
/// </summary>
public class MsgGamePack
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_PACK</代码> 
    /// <代码>data is GamePackMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGamePack");
        GamePackMsg msg = (GamePackMsg)data.data;
        // The whole pack is passed to the main game, which handles its contents.
        MeManager.MainGame.HandlePackMsg(msg);
    }
}
