/*
 * Same flow as the game entity add, but for the map found by ContainerId; a message for a map
 * MeManager does not hold is ignored without logging.
 */
using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 地图添加实体 </备注>
/// </summary>
public class MsgMapEntityAdd
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.MAP_ENTITY_ADD</代码> 
    /// <代码>data is MapEntityAddMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        MapEntityAddMsg msg = (MapEntityAddMsg)data.data;
        MapComponent map = MeManager.Instance.GetMap(msg.ContainerId);
        if (map == null)
        {
            return;
        }
        msg.Entity.BindInfos();
        var action = msg.Entity.GetComponent<ActionComponent>();
        // Action entities are never added to the container themselves; they are started on the
        // applying entity instead.
        if (action != null)
        {
            var applyEntity = map.Container.GetEntity(action.ApplyId);
            applyEntity.GetComponent<ActionAgentComponent>().StartAction(action);
        }
        else
        {
            map.Container.AddEntity(msg.Entity);
        }
    }
}
