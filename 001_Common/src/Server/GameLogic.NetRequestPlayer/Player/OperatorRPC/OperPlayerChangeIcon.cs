/*
 * Sends the new icon string as a PLAYER_CHANGE_ICON RPC. Only when the server reports error code 0
 * does it set the main player's Icon locally; the callback receives the code either way.
 */
using Common;
using System;

public class OperPlayerChangeIcon
{
    public static void DoOperation(string icon, Action<int> callback)
    {
        StringData request = new StringData();
        request.Val = icon;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_CHANGE_ICON, request, (date, eData) =>
        {
            if (eData == 0)
            {
                MeManager.MainPlayer.Icon = icon;
            }
            if(callback != null)
            {
                callback(eData);
            }
        });
    }
}
