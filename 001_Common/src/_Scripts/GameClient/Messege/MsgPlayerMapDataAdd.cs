using GodNetClient.NetCore;
using Common;
public class MsgPlayerMapDataAdd {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_MAP_DATA_ADD</代码> 
    /// <代码>data is PlayerMapData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerMapDataAdd");
        var playerMapData = data.data as PlayerMapData;
        // The received map data is added to the main player as is.
        MeManager.MainPlayer.AddMapData(playerMapData);
    }
}
