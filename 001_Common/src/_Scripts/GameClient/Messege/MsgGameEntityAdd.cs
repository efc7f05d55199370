/*
 * Handles a server message adding an entity to the main game: binds its info, then either starts
 * it as an action on the entity named by ApplyId or adds it to the game's container. A message
 * arriving while no main game exists is logged and dropped.
 */
using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏添加实体 </备注>
/// </summary>
public class MsgGameEntityAdd
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_ENTITY_ADD</代码> 
    /// <代码>data is GameEntityAddMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        GameEntityAddMsg msg = (GameEntityAddMsg)data.data;
        if (MeManager.MainGame == null)
        {
            LogUtils.Error("MsgGameEntityAdd while MainGame == null");
            return;
        }
        // Binding happens before the component check, so both branches work on a bound entity.
        msg.Entity.BindInfos();
        var action = msg.Entity.GetComponent<ActionComponent>();
        if (action != null)
        {
            // The result is used without a null check, so the applying entity must already be in
            // the container.
            var applyEntity = MeManager.MainGame.Container.GetEntity(action.ApplyId);
            applyEntity.GetComponent<ActionAgentComponent>().StartAction(action);
        }
        else
        {
            MeManager.MainGame.Container.AddEntity(msg.Entity);
        }
    }
}
