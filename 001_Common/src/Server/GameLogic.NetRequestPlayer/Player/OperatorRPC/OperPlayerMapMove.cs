/*
 * Sends a move path and move mask for a map. The response and error code are ignored, so no local
 * state changes here.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class OperPlayerMapMove
{
    public static void DoOperation(long mapId, List<Vector3> path, int moveMask)
    {
        PlayerMapMoveRequest request = new PlayerMapMoveRequest();
        request.MapId = mapId;
        request.Path = path;
        request.MoveMask = moveMask;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_MAP_MOVE, request, (date, eData) =>
        {

        });
    }
}
