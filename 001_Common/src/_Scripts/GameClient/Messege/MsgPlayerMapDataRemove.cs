using GodNetClient.NetCore;
using Common;
public class MsgPlayerMapDataRemove {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_MAP_DATA_REMOVE</代码> 
    /// <代码>data is LongData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerMapDataRemove");
        var longData = data.data as LongData;
        // Val is the key; the looked-up map data is removed.
        PlayerMapData mapData= MeManager.MainPlayer.GetMapData(longData.Val);
        MeManager.MainPlayer.RemoveMapData(mapData);
    }
}
