/*
 * Sends the new name as a PLAYER_CHANGE_NAME RPC. The main player's Name is set only on error code
 * 0; the callback receives the code either way.
 */
using Common;
using System;

public class OperPlayerChangeName
{
    public static void DoOperation(string name, Action<int> callback)
    {
        StringData request = new StringData();
        request.Val = name;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_CHANGE_NAME, request, (date, eData) =>
        {
            if (eData == 0)
            {
                MeManager.MainPlayer.Name = name;
            }
            if (callback != null)
            {
                callback(eData);
            }
        });
    }
}
