using GodNetClient.NetCore;
using Common;
public class MsgPlayerMapActive {
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_MAP_ACTIVE</代码> 
    /// <代码>data is LongData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerMapActive");
        var longData = data.data as LongData;
        // Val is the key for looking up the player's map data.
        PlayerMapData mapData = MeManager.MainPlayer.GetMapData(longData.Val);
        MeManager.MainPlayer.ActiveMap(mapData, 0, 0);
    }
}
