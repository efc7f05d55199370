using System;
using GodNetClient.NetCore;
using Common;
public class MsgPlayerBagItemRemove
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_BAG_ITEM_REMOVE</代码> 
    /// <代码>data is PlayerBagUpdateMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        var itemData = data.data as PlayerBagUpdateMsg;
        // Index and Count are passed on exactly as received from the server.
        MeManager.MainPlayer.RemoveBagItem(itemData.Index, itemData.Count);
    }
}
