/*
 * Sends an explore request for a position on a map. The callback gets only the error code, and no
 * local state changes.
 */
using Common;
using System;
using UnityEngine;

public class OperPlayerWorldExplore
{
    public static void DoOperation(long mapId, Vector3 pos, Action<int> callback)
    {
        PlayerWorldExploreRequest request = new PlayerWorldExploreRequest();
        request.MapId = mapId;
        request.Pos = pos;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_WORLD_EXPLORE, request, (date, eData) =>
        {
            if(callback != null)
            {
                callback(eData);
            }
        });
    }
}
