using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 地图移除实体 </备注>
/// </summary>
public class MsgMapEntityRemove
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.MAP_ENTITY_REMOVE</代码> 
    /// <代码>data is MapEntityRemoveMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        MapEntityRemoveMsg msg = (MapEntityRemoveMsg)data.data;
        MapComponent map = MeManager.Instance.GetMap(msg.ContainerId);
        // Messages for a map not held locally are dropped silently.
        if (map == null)
        {
            return;
        }
        // Removes at once, passing the server's UserData along.
        map.Container.RemoveEntityImmediate(msg.EntityId, msg.UserData, true);
    }
}
