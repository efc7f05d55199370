using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 地图关闭 </备注>
/// </summary>
public class MsgMapLeave
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.MAP_LEAVE</代码> 
    /// <代码>data is LongData</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgMapLeave");
        LongData msg = (LongData)data.data;
        // Val identifies the map that MeManager drops.
        MeManager.Instance.RemoveMap(msg.Val);
    }
}
