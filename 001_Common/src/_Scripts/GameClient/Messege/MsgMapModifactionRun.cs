using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 地图数值修改 </备注>
/// </summary>
public class MsgMapModifactionRun
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.MAP_MODIFACTION_RUN</代码> 
    /// <代码>data is MapModifactionMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        MapModifactionMsg msg = (MapModifactionMsg)data.data;
        MapComponent map = MeManager.Instance.GetMap(msg.ContainerId);
        // Modifications for a map not held locally are dropped silently.
        if (map == null)
        {
            return;
        }
        // Applies the server-sent modification to that map's container.
        map.Container.RunModifaction(msg.Modifaction);
    }
}
