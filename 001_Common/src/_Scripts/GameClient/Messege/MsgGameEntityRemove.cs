using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏移除实体 </备注>
/// </summary>
public class MsgGameEntityRemove
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_ENTITY_REMOVE</代码> 
    /// <代码>data is GameEntityRemoveMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        GameEntityRemoveMsg msg = (GameEntityRemoveMsg)data.data;
        // Without a main game the message is dropped with an error log.
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgMapEntityRemove while MainGame == null");
            return;
        }
        // Removes at once rather than deferred, passing the server's UserData along.
        MeManager.MainGame.Container.RemoveEntityImmediate(msg.EntityId, msg.UserData, true);
    }
}
