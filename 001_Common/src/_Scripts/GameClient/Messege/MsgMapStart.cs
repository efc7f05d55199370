using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 地图开始 </备注>
/// </summary>
public class MsgMapStart
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.MAP_START</代码> 
    /// <代码>data is MapStartMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgMapStart");
        MapStartMsg msg = (MapStartMsg)data.data;
        // Bind and start come first, so the map is already running when SetMap receives it.
        msg.Map.BindInfos();
        msg.Map.Start();
        MapComponent map = msg.Map.RootEntity.GetComponent<MapComponent>();
        MeManager.Instance.SetMap(map);
    }
}
